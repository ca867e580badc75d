using System;
using Spring.Collections.Generic;

namespace veldania.med.garrolor.util 
{
	/// <summary>
	/// A utilty class that provides support for Java-like Beans
	/// or any other general purpose object
	/// </summary>
	public class BeanUtil 
	{
		/// <param name="ob"></param>
		/// <returns>0 if ob is null, ob.GetHashCode() if not</returns>
		public static int hashCodeNullSafe(object ob)
		{
			// Null hashes to 0, matching equalsNullSafe, where null equals only null.
			if (ob == null)
			{
				return 0;
			}
			else
			{
				return ob.GetHashCode();
			}
		}
		/// <summary>
		/// Null safe method that properly determines if two objects are equal
		/// Null equals null, null doesn't equal non-null and non-null doesn't equal null
		/// </summary>
		/// <param name="o1">The object to perform the Equals method on</param>
		/// <param name="o2">the argument to the object's Equals method</param>
		/// <returns>
		/// true if they are equal as defined by the Object.Equals contractual 
		/// semantics
		/// </returns>
		public static bool equalsNullSafe(object o1, object o2) 
		{
			//first check if both are null
			if (o1 == null && o2 == null) 
			{
			  return true;
			}
			//o1 not null, so we can do a normal call
			else if (o1 != null) 
			{
			  // Equality is decided by o1's Equals, so the argument order matters if a type's
			  // Equals is not symmetric.
			  return o1.Equals(o2);
			}
			//o1 is null but o2 is not null
			return false;
		}
		/// <summary>
		/// Null-safe method comparing two objects, using
		/// the object's standard IComparable comparison semantics.  
		/// 

		/// This method assumes that both objects are comparable.
		/// 

		/// In general, it should not be used when you need to have a custom
		/// comparison implementation.
		/// </summary>
		/// <param name="item1"></param>
		/// <param name="item2"></param>
		/// <returns>0 if item1 equals item2, 1 if item1 greater than item2, -1 if item1 less than item2</returns>
		public static int compareNullSafe(object item1, object item2) 
		{
			// Null sorts before any non-null value.
			if (item1 == null && item2 == null) 
			{
			   return 0; //equal
			}
			else if (item1 != null && item2 == null) 
			{
			   return 1; //item1 greater than item2
			}
			else if (item1 != null && item2 != null) 
			{
			   // item1 must implement IComparable or the cast throws InvalidCastException. Only
			   // the sign of the result is meaningful here, not its size.
			   return ((IComparable)item1).CompareTo(item2);
			}
			return -1; //item1 is null but item2 is not
		}
	}
}
