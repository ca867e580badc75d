namespace veldania.med.garrolor.util.collections
{
	/// <summary>
	/// Simple interface for read-only maps with objects for keys and values.
	/// Shouldn't allow modifications to the underlying object.  
	/// </summary>
	public interface ISimpleMap
	{
		/*keys can be objects or numbers, use object wrappers to 
		 * decide which in whatever you use */
		bool containsKey(object key);
		/*no set methods here - dictionary-like, but we don't want to allow 
		 * dictionary's resultant versatility*/
		object this[object key] {get;}		
		/// <summary>
		/// containsKey, the indexer and Size are the only ways to inspect contents; keys cannot be
		/// enumerated.
		/// </summary>
		int Size { get; }
	}
}
