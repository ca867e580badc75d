// Replacement for Spring.NET's Spring.Collections.HybridSet (Spring.Core is not served here).
namespace Spring.Collections
{
	public class HybridSet : Set
	{
		public HybridSet() : base(0)
		{
		}

		public HybridSet(int capacity) : base(capacity)
		{
		}
	}
}
