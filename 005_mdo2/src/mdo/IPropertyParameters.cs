using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary> * Encapsulates the common parameters for a number of API methods
	/// </summary>
	public interface IPropertyParameters
	{
		/// <summary>
		/// IMdoQueryResult returns one of these as PropertiesUsedInQuery.
		/// </summary>
		ITimeInterval TimeInterval
		{
        set;get;
		}
		IRecordLimit RecordLimit
		{
        set;get;
		}
		string ReportType
		{
        set;get;
		}
	}
}
