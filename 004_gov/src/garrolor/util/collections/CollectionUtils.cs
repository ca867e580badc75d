using System;
using System.Collections;
using Spring.Collections;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Provides Java-like collection utilities to c#, built on the Spring Framework's collections. 
  /// See: http://www.springframework.net/docs/1.0.2/reference/html/index.html
  /// for more information about the Spring Framework.
  /// </summary>
  public class CollectionUtils 
  { 
	 /// <summary>
	 /// Single shared instances. They ignore Clear and Remove, and they throw on Add or assignment.
	 /// </summary>
	 protected static IDictionary EMPTY_DIC = new EmptyDictionary();
	 protected static IList EMPTY_LIST = new EmptyList();
	 
	 /// <summary>
	 /// Creates an IList instance of one element
	 /// </summary>
	 /// <param name="item">Item of the return list</param>
	 /// <returns></returns>
	 public static IList getListOfOneItem(object item)
	 {
		 // A new mutable list is made on each call, and a null item is stored as is.
		 IList result = new ArrayList(1);
		 result.Add(item);
		 return result;
	 }
	 
	 /// <summary>
	 /// Provides an empty immutable dictionary instance. 
	 /// Throws Exception is the caller attempts to modify this data structure.
	 /// </summary>
	 public static IDictionary EmptyDictionaryInstance
	 {
	 	get
	 	{
	 	  return EMPTY_DIC;
	 	}
	 }
	 
	 /// <summary>
	 /// Provides an empty immutable list instance. 
	 /// Throws Exception is the caller attempts to modify this data structure.
	 /// </summary>
	 public static IList EmptyListInstance
	 {
	 	get
	 	{
	 	  return EMPTY_LIST;
	 	}
	 }
     #region Add API
	 /// <summary>
	 /// <para>
     /// Adds all elements from the given collection to the given list.
     /// Simple convenience method, avoiding repeated calls to Add.
     /// </para>
	 /// 

     /// <para>Does not do anything if source is null, or if source
	 /// does not have any elements, returns silently back to caller.
     /// </para>
	 /// </summary>
	 /// <param name="source">
	 /// the source Collection, may be null
	 /// </param>
	 /// <param name="targetList">
	 /// the target list, must not be null if the source has elements
	 /// </param>
	 public static void addAll(IList targetList, ICollection source) 
	 {
		 // An empty or null source returns before the target is checked. A null target only throws
		 // when there is something to add.
		 if (source == null || source.Count < 1) 
		 {
			 return;
		 }
		 if (targetList == null) 
		 { 
			 throw new ArgumentException("target list cannot be null if the source has items");
		 }
		 IEnumerator srcIterator = source.GetEnumerator();
		 while (srcIterator.MoveNext()) 
		 {
			 targetList.Add(srcIterator.Current);
		 }
	 }

	 /// <summary>Adds all items in the source list to the target list.
	 /// This method first verifies that both source and target are non-null
	 /// before performing an addAll operation. If either source or target are null,
	 /// this method silently returns back to its caller</summary>
	 /// <param name="targetList">Non-null reference to an IList</param>
	 /// <param name="sourceList">Non-null reference to an IList</param>
	 public static void addAllNullSafe(IList targetList, IList sourceList) 
	 {
	 	 // A null on either side makes this a silent no-op.
	 	 if (sourceList != null && targetList != null)
		 {
			 for (int i=0; i<sourceList.Count; i++) 
			 {
				 targetList.Add(sourceList[i]);
			 }
	     }
	 }
     #endregion
      #region ByrefContractual Support

     /// <summary>
     /// By reference contractual semantic to support the Object.getHashCode method.
     /// </summary>
     /// <param name="map">Map to to gather the hashcode.</param>
     /// <returns>The hash code.</returns>
     public static int getHashCode(IDictionary map)
     {
        if (map == null)
        {
            return 0;
        }
        int hashCode = 0;
        // Each key adds its own hash and its value's hash. The sum is independent of enumeration
        // order, so equal maps per equalsMap hash alike. For example, {a:1,b:2} equals
        // hash(a)+hash(1)+hash(b)+hash(2).
        ISet set = new HashedSet(map.Keys);
        foreach (object key in set)
        {
            hashCode += BeanUtil.hashCodeNullSafe(key);
            hashCode += BeanUtil.hashCodeNullSafe(map[key]);
        }
        return hashCode;
     }
    /// <summary>
     /// By reference equal semantic to support the Object.equals method.
     /// </summary>
     /// <param name="map1"></param>
     /// <param name="map2"></param>
     /// <returns></returns>
     public static bool equalsMap(IDictionary map1, IDictionary map2)
     {
            // both null, they are equal
            if (map1 == null && map2 == null)
            {
                return true;
            }
            // they are both not null
            else if (map1 != null && map2 != null)
            {
                // check to see if both keys and values are equal
                ISet keys1 = new HashedSet(map1.Keys);
                ISet keys2 = new HashedSet(map2.Keys);
                // if sizes differ, they are not equal
                if (keys1.Count != keys2.Count)
                {
                    return false;
                }
                if (!keys1.ContainsAll(keys2))
                {
                    return false;
                }
                foreach (Object key in keys1)
                {
                    // compare values
                    if (!BeanUtil.equalsNullSafe(map1[key], map2[key]))
                    {
                        return false;
                    }
                }
                return true;
            }
            // they are not equal since one is null, the other is not
            else
            {
                return false;
            }
     }
     #endregion
  }
}
