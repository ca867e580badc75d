/*
 * Base history row that adds onset date, source, status, verification and free text to the entered
 * date and person name it inherits. Only Text is virtual, so subclasses can override just that
 * member. The error helpers set Text to the exception message and use a fixed date for onset.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary> Base class for History Data</summary>
	public class History:EnteredDatedRow, IHistory
	{
        protected IMdoDate onsetDt;
        protected string source;
        protected string status;
        protected string text;
        protected string verified;
        
		virtual public string Text
		{
            get{return text;}
            set{text = value;}
		}

        public IMdoDate OnsetDate
        {
            get { return onsetDt; }
            set { onsetDt = value; }
        }

        public string Verified
        {
            get { return verified; }
            set { verified = value; }
        }

        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

		/// <summary>Constructor to create empty <code>History</code>.</summary>
		public History():base()
		{
		}
	}
}
