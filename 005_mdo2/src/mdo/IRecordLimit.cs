/*
 * Declares a record count limit that implementations can compare and order, or mark as unlimited.
 */
using System;

namespace veldania.med.mdo
{
	public interface IRecordLimit : IComparable
	{
	 	int Value {get;set;}
		bool IsUnlimited {get;} 
	}
}
