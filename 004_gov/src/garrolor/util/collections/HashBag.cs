using System.Collections;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// A multi-map: a key may be added with several values. The indexer gives the single value of a key, or an IList
  /// when the key was added more than once; Values gives every value, flattened, in the order the keys came.
  /// </summary>
  public class HashBag
  { 
	 protected IList keys = new ArrayList();
	 protected IDictionary map = new Hashtable();

	 public void Add(object key, object value)
	 {
		 IList values = (IList)map[key];
		 // The first value for a key creates its list and records the key once, so keys holds each
		 // key in first-add order without duplicates.
		 if (values == null)
		 {
			 values = new ArrayList();
			 map.Add(key, values);
			 keys.Add(key);
		 }
		 values.Add(value);
	 }

	 public object this[object key]
	 {
		 get
		 {
			 IList values = (IList)map[key];
			 if (values == null)
			 {
				 return null;
			 }
			 // A single value comes back bare; two or more come back as the stored list itself, so
			 // callers must test for IList.
			 return values.Count == 1 ? values[0] : values;
		 }
	 }

	 public ICollection Keys
	 {
		 get { return new ArrayList(keys); }
	 }

	 public ICollection Values
	 {
		 get
		 {
			 ArrayList result = new ArrayList();
			 foreach (object key in keys)
			 {
				 result.AddRange((IList)map[key]);
			 }
			 return result;
		 }
	 }

	 public bool Contains(object key)
	 {
		 return map.Contains(key);
	 }

	 /// <summary>Removes every value of the key; a missing key is ignored.</summary>
	 public void Remove(object key)
	 {
		 map.Remove(key);
		 keys.Remove(key);
	 }

	 public void Clear()
	 {
		 map.Clear();
		 keys.Clear();
	 }
  }
}
