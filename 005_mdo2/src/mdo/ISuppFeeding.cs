/*
 * Declares a supplemental feeding order row with order and cancel dates, holding the 10am, 2pm and
 * 8pm feeding entries as strings.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.site;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface ISuppFeeding : IMdoRow, IFacilityInfoAware,IProtocolAware
	{
		IMdoDate OrderDate {	get; set; }
		IMdoDate CancelDate {	get; set; }
		string Feeding10am {	get;set; }
		string Feeding2pm {	get;set; }
		string Feeding8pm {	get;set; }
	}
}
