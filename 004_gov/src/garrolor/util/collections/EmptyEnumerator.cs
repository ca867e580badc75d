using System.Collections;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
	/// <summary>
	/// Simple helper class for implementing an empty enumerator.
	/// </summary>
	 public class EmptyEnumerator : IEnumerator
	 { 
		 /// <summary>
		 /// Returns null instead of throwing when read before MoveNext.
		 /// </summary>
		 public object Current 
		 {
		 	get
		 	{
		        return null;
		 	}
		 }
	
		 public bool MoveNext()
		 {
		     return false;
		 }
	
		 public void Reset()
		 {
		 }
	 }
}
