// Replacement for Spring.NET's Spring.Collections.HashedSet (Spring.Core is not served here).
using System.Collections;

namespace Spring.Collections
{
	public class HashedSet : Set
	{
		public HashedSet() : base(0)
		{
		}

		public HashedSet(ICollection initial) : base(initial)
		{
		}
	}
}
