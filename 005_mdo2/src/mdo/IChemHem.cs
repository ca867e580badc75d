/*
 * Declares an IChemHem row with name, result, units, reference range, flag, specimen, comment,
 * result ID, result status, panel and location strings. It also has an IMdoDate timestamp and an
 * integer SortKey, and every property is read/write.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IChemHem : IMdoRow
	{
		string Comment
		{
			set;
			get;
		}
		string Flag
		{
			set;
			get;
		}
		string Name
		{
			set;
			get;
		}
		string RefRange
		{
			set;
			get;
		}
		string Result
		{
			set;
			get;
		}
		string Specimen
		{
			set;
			get;
		}
		IMdoDate Timestamp
		{
			set;
			get;
		}
		string Units
		{
			set;
			get;
		}
        string ResultId
        {
            set;
            get;
        }
        string ResultStatus
        {
            set;
            get;
        }
        string Panel
        {
            set;
            get;
        }
        /// <summary>
        /// PanelDate is a plain string, unlike the IMdoDate Timestamp, so no IMdoDate behaviour
        /// applies to it.
        /// </summary>
        string PanelDate
        {
            set;
            get;
        }
        string Location
        {
            set;
            get;
        }
        int SortKey
        {
            set;
            get;
        }
	}
}
