namespace veldania.med.garrolor.util.collections
{
	/// <summary>
	/// <para>
	/// Description: Stores Strings using String keys; which can provide a means of
	/// doing some unconventional things, like placing other items into a table with 
	/// key values, placing other items into it with indexes, etc., but the key part
	/// draws the line.
	/// </para>
	/// </summary>
	public interface IStringMap 
	{
		void put(string aKey, string anItem);
		/// <summary>
		/// Returns the string that was removed, so callers can see what the key held.
		/// </summary>
		string remove(string aKey);
		/// <summary>
		/// Returns the removed values, whereas clear empties the map without returning anything.
		/// </summary>
		string[] removeAll();
		void clear();
		/// <summary>
		/// provides an array of all keys in the collection, unsorted
		/// </summary>
		string[] KeyArray { get; }
		bool containsKey(string aKey);
		string this[string key] { get; }
		int Size { get; }
	}
}
