/*
 * Declares a named record flag tied to a site ID, with an array of titles and a priority marker.
 */
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IRecordFlag: INamedIdentifiable, ITextField
	{
        string SiteId {
            get;
            set;
        }

		ITitle[] Titles
		{
			get;
			set;
		}

	    bool IsHighPriority { get; set; }
	}
}
