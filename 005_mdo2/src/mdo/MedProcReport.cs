using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>Encapsulates 'Medical Procedures' - this is the most generic general kind of Clinical Data imaginable.</summary>
	public class MedProcReport : AbstractClinicalNamedData, IMedProcReport
	{

	    /// <summary>
	    /// This is the datetime associated w/ the document..
	    /// </summary>
	    /// <returns> IMdoDate  e.g.  the result of VistA FMDate.compareTo</returns>
	    public IMdoDate Timestamp
	    {
	        // Generic dated document: Timestamp is its date, Summary the title field and Text the
	        // full body. All three stay null until set and are not checked.
	        get { return this._timestamp; }
	        set { this._timestamp = value; }
	    }

	    /// <summary>
	    /// This is what is in the title field of the isolated document.......
	    /// </summary>
	    /// <returns> String</returns>
	    public string Summary
	    {
	        get { return this._summary; }
	        set { this._summary = value; }
	    }

	    /// <summary> All the text</summary>
	    /// <returns> String
	    /// </returns>
	    public string Text
	    {
	        get { return this._text; }
	        set { this._text = value; }
	    }

	    /// <summary>
	    /// This is the datetime associated w/ the document..
	    /// </summary>
        protected IMdoDate _timestamp;

	    /// <summary>
	    /// This is what is in the title field of the isolated document.......
	    /// </summary>
        protected string _summary;

	    /// <summary>
	    /// This is the document..
	    /// </summary>
        protected string _text;
	}
}
