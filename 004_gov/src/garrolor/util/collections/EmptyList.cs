/*
 * A list that is always empty. Add, Insert and indexer writes throw, while Clear, Remove, RemoveAt
 * and CopyTo do nothing, and queries act as if no element exists.
 */
using System;
using System.Collections;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
	/// <summary>
	/// Implementation of an empty list.
	/// </summary>
	 public class EmptyList : IList
	 { 
		 protected object _syncRoot = new object();
	     
		 /// <summary>
		 /// Shared across instances because it carries no state.
		 /// </summary>
		 protected static IEnumerator _emptyEnumerator = new EmptyEnumerator();
	
		 public int Add(object value)
		 {
			 throw new System.Exception("Cannot add to an immutable list.");
		 }
	
		 //ignored
		 public void Clear()
		 {
		 }
	
		 /// <summary>
		 /// Always false, even for null.
		 /// </summary>
		 public bool Contains(object value)
		 {
			 return false;
		 }
	
		 public int IndexOf(object value)
		 {
			 return -1;
		 }
	
		 public void Insert(int index, object value)
		 {
			 throw new System.Exception("Cannot add to an immutable list.");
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
	
		 //ignored
		 public void Remove(object value)
		 {
		 }
	
		 //ignored
		 public void RemoveAt(int index)
		 {
		 }
	
		 /// <summary>
		 /// Any index, even a negative one, returns null instead of throwing out of range.
		 /// </summary>
		 public object this[int index]
		 {
		 	get
		 	{
		        return null;
		 	}
		 	set
		 	{
		        throw new System.Exception("Cannot change an immutable list.");
		 	}
		 }
	     
	     public void CopyTo(Array array, int index)
	     {   
	     }
	     
	     /// <summary>
	     /// Fixed at 0, so loops indexed by Count never reach the indexer.
	     /// </summary>
	     public int Count
	     {
	     	get
	     	{
	            return 0;
	     	}
	     }
	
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
	            return this._syncRoot;
	     	}
	     }
	     
	     public IEnumerator GetEnumerator()
	     {
	     	return _emptyEnumerator;
	     }        
	 }
}
