/*
 * Declares a tube feeding order row with order and cancel dates, product, strength, quantity,
 * daily CCs, daily kcals and a comment. Every amount is kept as a string, not as a number.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.site;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface ITubeFeeding : IMdoRow, IFacilityInfoAware,IProtocolAware
	{
		IMdoDate OrderDate {	get; set; }
		IMdoDate CancelDate {	get; set; }
		string Product {	get; set; }
		string Strength {	get; set; }
		string Quantity {	get; set; }
		string DailyCCs {	get; set; }
		string DailyKCals {	get; set; }
		string Comment {	get; set; }
	}
}
