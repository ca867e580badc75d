/*
 * An enumerator over nothing. MoveNext is always false, and Key, Value, Current and Entry all
 * return null, with Entry as a null/null pair, so one instance can be shared freely.
 */
using System.Collections;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Simple implementation of a IDictionaryEnumerator
  /// </summary>
  public class EmptyDictionaryEnumerator : IDictionaryEnumerator
  { 
	 public DictionaryEntry Entry
	 {
	 	get
	 	{
	        return new DictionaryEntry(null, null);
	 	}
	 }

	 public object Key
	 {
	 	get
	 	{
	        return null;
	 	}
	 }

	 public object Value
	 {
	 	get
	 	{
	        return null;
	 	}
	 }

	 public object Current
	 {
	 	get
	 	{
	        return null;
	 	}
	 }

	 /// <summary>
	 /// Always false, so a foreach loop ends at once. Reset has nothing to rewind.
	 /// </summary>
	 public bool MoveNext()
	 {
	     return false;
	 }

	 public void Reset()
	 {
	 }
  }
}
