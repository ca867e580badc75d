/*
 * Declares a unit dose medication row with its IEN, drug name, dose, route and status as strings,
 * plus start and stop dates.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.site;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface IUnitDose : IMdoRow, IFacilityInfoAware,IProtocolAware
	{
	    string IEN { get; set; }
        string DrugName { get; set; }
		string Dose { get; set; }
		string Status { get; set; }
		IMdoDate StartDate {	get; set; }
		IMdoDate StopDate { get; set; }
		string Route { get; set; }
	}
}
