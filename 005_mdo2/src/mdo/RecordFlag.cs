using System;

namespace veldania.med.mdo
{


    /// <summary>
    /// Description of RecordFlags.
    /// </summary>
    [Serializable]
    public class RecordFlag : NamedIdentifiable, IRecordFlag
    {
        /// <summary>
        /// A new flag is not high priority until IsHighPriority is set.
        /// </summary>
        protected bool highPriority = false;

        // Should never exist without a SiteId and we don't want to go through these constructors
        protected RecordFlag() { _id = ""; _name = ""; }

        /// <summary>
        /// The base constructor receives id and name; the site id is set through the property
        /// afterwards.
        /// </summary>
        public RecordFlag(string siteId, string id, string name) : base(id, name)
        {
            SiteId = siteId;
        }
        protected string _siteId;

        public string SiteId
        {
            get { return _siteId; }
            set { _siteId = value; }
        }

        /// <summary>
        /// Null until assigned. No empty array is supplied, so readers must check for null.
        /// </summary>
        protected ITitle[] _titles;
        ///  <summary>
        ///  Array of titles assigned to the flag. Titles can restrict
        ///  who is able to take certain action.
        ///  </summary>

        public ITitle[] Titles
        {
            get { return _titles; }
            set { _titles = value; }
        }

        /// <summary>
        /// Gets if this RecordFlag has high priority.
        /// </summary>
        public bool IsHighPriority
        {
            get
            {
                return highPriority;
            }
            set
            {
                highPriority = value;
            }
        }
  

        protected string _text;

        /// <summary>
        /// This may hold additional textual detail about the record flag.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

    }//end RecordFlag

}//namespaace
