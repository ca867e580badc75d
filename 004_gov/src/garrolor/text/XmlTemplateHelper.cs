using System;
using System.Collections;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.text 
{
  /// <summary>
  /// Helper class to assist with template processing which escapes XML character when adding to xml string 
  /// The class name (fully qualified) can be used to specify a mapping using a formatObject
  /// that implements IFormat.
  /// </summary>
  public class XmlTemplateHelper : SimpleTemplateHelper 
  { 
	 public XmlTemplateHelper()
	 {
	 }
	 
	 public XmlTemplateHelper(IDictionary classFormatDictionary) : base(classFormatDictionary)
	 {
	 }
	 
	 /// <summary>
	 /// '&amp;' is replaced first so the entities made by the later replacements are not escaped
	 /// again. For example, "&lt;" becomes "&amp;lt;", not "&amp;amp;lt;".
	 /// </summary>
	 public static string escapeXml(string xml) 
	 {
		if (xml == null) 
		{
			return null;
		}
		return xml.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
	 }

	  /// <summary>
	  /// Default implementation except convert to string and XML escape can be overridden before calling 
	  /// this method from a sub-class
	  /// </summary>
	  /// <param name="item"></param>
	  /// <returns></returns>
	  public override object getStringItem(object item)
	  {
		  // A null from the base class is passed through without escaping.
		  object result = base.getStringItem(item);
		  if (result == null) 
		  {
			  return result;
		  }
		  return escapeXml(result.ToString());
	  }

	  public override object getStringItem(object item, object formatObject)
	  {
		  object result = base.getStringItem(item, formatObject);
		  if (result == null) 
		  {
			  return result;
		  }
		  return escapeXml(result.ToString());
	  }
	  /// <summary>
	  /// '&amp;amp;' is replaced last so that "&amp;amp;lt;" becomes "&amp;lt;" and not "&lt;".
	  /// </summary>
	  public static string unescapeXml(string aString) 
	  {
		if (aString == null) 
		  {
			  return null;
		  }
		  return aString.Replace("&apos;", "'").Replace("&quot;", "\"").Replace("&gt;", ">").Replace("&lt;", "<").Replace("&amp;", "&");
	  }

  }
}
