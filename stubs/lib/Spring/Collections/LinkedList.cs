// Replacement for Spring.NET's Spring.Collections.LinkedList (Spring.Core is not served here): an IList.
using System.Collections;

namespace Spring.Collections
{
	public class LinkedList : ArrayList
	{
	}
}
