using System;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Utility class for doing array-based stuff
  /// </summary>
  public class ArrayUtils 
  { 
	 /// <summary>
	 /// Determines if two, single dimensional arrays are equal
	 /// </summary> 
	 /// <param name="ary1">Array 1 to compare</param>
	 /// <param name="ary2">Array 2 to compare</param>
	 /// <returns>True if array 1 equals array 2, false if not</returns>
	 public static bool arraysEqual(Object[] ary1, Object[] ary2) 
	 {
		 //both null
		 if (ary1 == null && ary2 == null) 
		 {
			 return true;
		 }
		   //they are both the same, they must be not null
		 else if (ary1 != null && ary2 != null)
		 {
			   //check to see if the length of the arrays are equal
			 if (ary1.Length != ary2.Length)
			 { 
				 return false;
			 }
			   //now check each element of the array to see if they are equals
			 for (int i=0; i<ary1.Length; i++)
			 { 
			   if (!BeanUtil.equalsNullSafe(ary1[i], ary2[i])) 
			   {
				   return false;
			   }
			 }
			 //they are equal
			 return true;
		 }
		   //not equal, one is null
		 else
		 {
			 return false;
		 }
	 }
	 /// <summary>
	 /// Doesn't handle multi-dimensional arrays.
	 /// </summary>
	 /// <param name="ary">Object array to find hashcode of.</param>
	 /// <returns>Hashcode of the array passed in.</returns>
	 public static int hashCode(Object[] ary)
	 {
		 if (ary == null)
		 {
			 return 0; //can't do much with a null array
		 }
		 // The sum does not depend on element order, so {a,b} and {b,a} hash alike. This stays
		 // consistent with arraysEqual. Null elements add 0, and overflow wraps in an unchecked
		 // context.
		 int result = 0;
		 for (int i=0; i<ary.Length; i++)
		 {
			 if (ary[i] != null) 
			 {
				result += BeanUtil.hashCodeNullSafe(ary[i]); 
			 }
		 }
		 return result;
	 }
	 /// <summary>
	 /// Null-Safe method comparing two object arrays, using
	 /// the object's standard Comparable comparison semantics.  
	 /// 

	 /// This method assumes that the objects in both arrays are comparable.
	 /// 

	 /// In general, it should not be used when you need to have a custom
	 /// comparison implementation.
	 /// </summary>
	 /// <param name="ary1"></param>
	 /// <param name="ary2"></param>
	 /// <returns>
	 /// 0 if ary1 equals ary2 
	 /// -1 if ary1 less than ary2 
	 ///  1 if ary1 greater than ary2
	 /// </returns>
	 public static int compareArrays(Object[] ary1, Object[] ary2) 
	 {
		   //both are null, exact equals
		 if (ary1 == null && ary2 == null) 
		 {
			 return 0;
		 }
		 else if (ary1 != null && ary2 == null) 
		 {
			 return 1;
		 }
		 else if (ary1 == null && ary2 != null) 
		 {
			 return -1;
		 }

		 if (ary1.Length > ary2.Length) 
		 { 
			 return 1;
		 }
		 if (ary1.Length < ary2.Length) 
		 { 
			 return -1;
		 }
		 if (ary1.Length == 0) 
		 {
			 return 0;
		 }
		   //ok, we do a piece by piece compare here
		 for (int i=0; i<ary1.Length; i++) 
		 {
		     // The first unequal element decides. Elements follow compareNullSafe, so they must be
		     // IComparable and nulls sort first.
		     int result = BeanUtil.compareNullSafe(ary1[i], ary2[i]);
			 if (result != 0) 
			 {
				 return result;
			 }
		 }
		 return 0;
	 }
  }
}
