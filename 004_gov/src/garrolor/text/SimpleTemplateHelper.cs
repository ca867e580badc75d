using System;
using System.Collections;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.text 
{
  /// <summary>
  /// Helper class to assist with template processing This class
  /// uses a {#num} formatting style.
  /// The class name (fully qualified) can be used to specify a mapping using a formatObject
  /// that implements IFormat.
  /// </summary>
  public class SimpleTemplateHelper : ISimpleTemplateHelper 
  { 
  	 /// <summary>
  	 /// This absolutely must not be changed.
  	 /// </summary>
     protected static readonly object[] EMPTY_OBJECT_ARRAY = new Object[0];
     
     /// <summary>
     /// Key is fully qualified class name, value is formatObject
     /// </summary>
	 protected IDictionary classFormatMapping;
	 
	 public SimpleTemplateHelper()
	 {
	 }
	 
	 public SimpleTemplateHelper(IDictionary classFormatDictionary)
	 {
	 	this.FormatDictionary = classFormatDictionary;
	 }
	 
	 /// <summary>
	 /// A null template returns null; null items become an empty array, so any placeholder then
	 /// makes String.Format throw FormatException.
	 /// </summary>
	 public virtual string getString(string template, params object[] items)
	 {
	 	if (template == null)
	 	{
	 		return null;
	 	}
	 	if (items == null)
	 	{
	 		items = EMPTY_OBJECT_ARRAY;
	 	}
	 	string result = template;
	 	object[] myFormats = new object[items.Length];
	 	for (int i=0; i<items.Length; i++)
	 	{
	 		// A null item leaves its slot null, which String.Format writes as an empty string.
	 		if (items[i] != null)
	 		{
	 			// Lookup uses the exact runtime type, so a subclass of a mapped type falls back to
	 			// getStringItem(item).
	 			if (classFormatMapping != null && classFormatMapping.Contains(items[i].GetType()))
	 			{
	 				myFormats[i] = getStringItem(items[i], classFormatMapping[items[i].GetType()]);
	 			}
	 			else
	 			{
	 				myFormats[i] = getStringItem(items[i]);
	 			}
	 		}
	 	}
	 	//now do the replace with formatting
	 	result = String.Format(result, myFormats);
	 	
	 	return result;
	 }
	 
	 /// <summary>
	 /// Default implementation. Subclasses may override this method.
	 /// </summary>
	 /// <param name="item"></param>
	 /// <returns></returns>
	 public virtual object getStringItem(object item)
	 {
	 	return item;
	 }
	 
	 public virtual object getStringItem(object item, object formatObject)
	 {
	 	// Mapped values must implement IFormat or this cast throws InvalidCastException.
	 	return ((IFormat)formatObject).formatText(item);
	 }
	 
	 public virtual void normalizeMap()
	 {
	 	if (classFormatMapping != null)
	 	{
	 		IDictionary newMap = new Hashtable(classFormatMapping.Count);
	 		IDictionaryEnumerator it = classFormatMapping.GetEnumerator();
	 		while (it.MoveNext())
	 		{
	 			if (it.Key is String)
	 			{
		            // String keys must name a loadable type; throwOnError true makes an unknown
		            // name throw here.
		            Type classType = Type.GetType((String)it.Key, true);
		            newMap.Add(classType, it.Value);
	 			}
	 			else
	 			{
		            newMap.Add(it.Key, it.Value);
	 			}
	 		}
	 		// This empties the dictionary passed to FormatDictionary, so a caller still holding it
	 		// sees it empty; only the converted copy is kept.
	 		classFormatMapping.Clear();
	 		classFormatMapping = newMap;
	 	}
	 }
	 
	 	 
	 public virtual IDictionary FormatDictionary
	 { 
	 	set
	 	{
		 	this.classFormatMapping = value;
		 	this.normalizeMap();
	 	}
	 } 
  }
}
