/*
 * Declares a status-aware lab order row with test name, specimen, urgency, provider and accession
 * number strings. It also has three IMdoDate values: the ordered, collection and available dates.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface ILabOrder : IMdoRow, IStatusAware
	{
		IMdoDate CollectionDate
		{
			set;
			get;
		}
		string TestName
		{
			set;
			get;
		}
		string Specimen
		{
			set;
			get;
		}
		string Urgency
		{
			set;
			get;
		}
		string Provider
		{
			set;
			get;
		}
		IMdoDate OrderedDate
		{
			set;
			get;
		}
		string AccessionNumber
		{
			set;
			get;
		}
		IMdoDate AvailableDate
		{
			set;
			get;
		}
	}
}
