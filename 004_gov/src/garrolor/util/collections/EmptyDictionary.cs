/*
 * A dictionary that is always empty. Adds and indexer writes throw, while Clear, Remove and CopyTo
 * do nothing. Lookups return false, null or a count of 0, and every key, value and enumerator
 * collection it hands out is a shared empty instance.
 */
using System.Collections;
using Spring.Collections.Generic;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Simple implementation of a Immutable Dictionary
  /// </summary>
  public class EmptyDictionary : IDictionary
  { 
	 /// <summary>
	 /// Each instance gets its own lock object, though there is no state to guard.
	 /// </summary>
	 protected object _syncRoot = new object();

	 /// <summary>
	 /// Static enumerators and the empty list are shared by all instances, since none of them hold
	 /// any state.
	 /// </summary>
	 protected static IDictionaryEnumerator _emptyDicEnumerator = new EmptyDictionaryEnumerator();
	 protected static IEnumerator _emptyEnumerator = new EmptyEnumerator();
	 protected static IList _emptyList = new EmptyList();

	 public void Add(object key, object value)
	 {
		 throw new System.Exception("Cannot add to an immutable dictionary.");
	 }

	 //ignored
	 public void Clear()
	 {
	 }

	 public bool Contains(object key)
	 {
		 return false;
	 }

	 public IDictionaryEnumerator GetEnumerator()
	 {
		 return _emptyDicEnumerator;
	 }

	 public bool IsFixedSize
	 {
	 	get
	 	{
	        return true;
	 	}
	 }

	 public bool IsReadOnly
	 {
	 	get
	 	{
	        return true;
	 	}
	 }

	 public ICollection Keys
	 {
	 	get
	 	{
	        return _emptyList;
	 	}
	 }

	 //ignored
	 public void Remove(object key)
	 {
	 }

	 public ICollection Values
	 {
	 	get
	 	{
	        return _emptyList;
	 	}
	 }

	 /// <summary>
	 /// Reading any key returns null rather than throwing, the same as a missing key in Hashtable.
	 /// </summary>
	 public object this[object key]
	 {
	 	get
	 	{
	        return null;
	 	}
	 	set
	 	{
	        throw new System.Exception("Cannot change an immutable dictionary.");
	 	}
	 }
	 
	 public void CopyTo(System.Array array, int index)
	 {
	 }

	 public int Count
	 {
	 	get
	 	{
	        return 0;
	 	}
	 }

	 /// <summary>
	 /// Reports itself as synchronized because nothing can change.
	 /// </summary>
	 public bool IsSynchronized
	 {
	 	get
	 	{
	        return true;
	 	}
	 }

	 public object SyncRoot
	 {
	 	get
	 	{
	        return _syncRoot;
	 	}
	 }

	 IEnumerator IEnumerable.GetEnumerator()
	 {
		 return _emptyEnumerator;
	 }
  }
}
