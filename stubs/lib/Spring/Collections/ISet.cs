// Replacement for Spring.NET's Spring.Collections.ISet (Spring.Core is not served here): only the members the code calls.
using System.Collections;

namespace Spring.Collections
{
	/// <summary>
	/// A collection of distinct elements; equality is Equals/GetHashCode, as in a Hashtable.
	/// </summary>
	public interface ISet : ICollection
	{
		bool Add(object o);
		bool Contains(object o);
		bool ContainsAll(ICollection c);
		ISet Intersect(ISet other);
		void Clear();
	}
}
