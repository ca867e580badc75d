/*
 * Declares a contract for an object holding a read/write AHFile string and AHLimit integer.
 */
using veldania.med.garrolor.util;

namespace veldania.med.mdo
{
	public interface IAHCompFile
	{
		string AHFile
		{
			get;
			set;
		}

		int AHLimit
		{
			get;
			set;
		}
		
	}
}
