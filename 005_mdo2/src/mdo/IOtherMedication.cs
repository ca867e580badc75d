/*
 * Declares an IOtherMedication row with name, status, DoseRouteSchedule and DocumentedBy strings.
 * It also has IMdoDate start, documented and DcedDate values, all read/write.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IOtherMedication : IMdoRow
	{
		IMdoDate DcedDate
		{
			get; set;
		}
		string DocumentedBy
		{
			get; set;
		}
		IMdoDate DocumentedDate
		{
			get; set;
		}
		string DoseRouteSchedule
		{
			get; set;
		}
		IMdoDate StartDate
		{
			get; set;
		}
		string Status
		{
			get; set;
		}
        string Name { get; set; }
	}
}
