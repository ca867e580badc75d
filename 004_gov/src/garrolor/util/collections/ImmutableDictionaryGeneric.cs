using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// A read-only copy of a dictionary (an empty one for null); changing it throws NotSupportedException.
  /// </summary>
  public class ImmutableDictionaryGeneric<TKey, TValue> : ReadOnlyDictionary<TKey, TValue>
  { 
	 public ImmutableDictionaryGeneric(IDictionary<TKey, TValue> source)
		 : base(source == null ? new Dictionary<TKey, TValue>() : new Dictionary<TKey, TValue>(source))
	 {
	 }
  }
}
