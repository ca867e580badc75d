/*
 * Declares an insurance row with company, policy, group number and holder strings and IMdoDate
 * effective and expiration dates, all read/write.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IInsuranceRpt : IMdoRow
	{
		string Company
		{
			set;
			get;
		}
		string Policy
		{
			set;
			get;
		}
		string GroupNum
		{
			set;
			get;
		}
		string Holder
		{
			set;
			get;
		}
		IMdoDate EffectiveDate
		{
			set;
			get;
		}
		IMdoDate ExpirationDate
		{
			set;
			get;
		}
	}
}
