/*
 * Declares the base history row, which is entered-dated, source-aware, status-aware and
 * text-bearing, and adds an onset date and a Verified string.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IHistory : IEnteredDatedRow, ISourceAware, ITextField, IStatusAware
	{
		IMdoDate OnsetDate
		{
			set;
			get;
		}
		string Verified
		{
			set;
			get;
		}
	}
}
