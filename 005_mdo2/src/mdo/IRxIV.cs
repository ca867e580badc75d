/*
 * Declares an IV medication order row with start and stop dates. Its rate, additives, solutions
 * and schedule are all held as plain strings.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.site;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface IRxIV : IMdoRow,IFacilityInfoAware,IProtocolAware
	{
		IMdoDate StartDate { get; set; }
		IMdoDate StopDate { get; set; }
		string Rate { get; set; }
		string Additives { get; set; }
		string Solutions { get; set; }
		string Schedule { get; set; }
	}
}
