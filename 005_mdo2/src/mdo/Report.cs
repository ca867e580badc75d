namespace veldania.med.mdo
{
    using veldania.med.mdo.dates;
    using System;
    using System.Text;

    /// <summary>
    /// Root mapping element for Business objects - holds a mini-object representing a segment of a blip
    /// Provides keen insight into whether it has been detailed successfully.
    /// A lot of this functionality has been derived from the general behaviours of dates and times in the blips, for the most part.
    /// It is not inconceivable that it should be refactored at a deeper level..just not yet.
    /// </summary>
    [Serializable]
    public class Report : AbstractMetaClinData, IReport, IIdentifiableMutable, IAltSiteIdAware
    {
        /// <summary>
        /// Determines whether this is an addendum.
        /// </summary>
        [NonSerialized]
        public static readonly IReportType ADDENDUM_TYPE = new AddendumReportType();

        /// <summary>
        /// Determines whether this is an addendum
        /// </summary>
        [NonSerialized]
        public static readonly IReportType ID_NOTE_ADDENDUM_TYPE = new IDNoteAddendumReportType();

        /// <summary>
        /// Determines whether this is the parent of at least one other interdisciplinary progress note.
        /// </summary>
        [NonSerialized]
        public static readonly IReportType ID_NOTE_PARENT_TYPE = new IDNoteParentReportType();

        /// <summary>
        /// Determines whether this is the parent of at least one other interdisciplinary progress note.
        /// </summary>
        [NonSerialized]
        public static readonly IReportType ID_NOTE_PARENT_WITH_ADDENDA_TYPE = new IDNoteParentWithAddendaReportType();

        /// <summary>
        /// Determines whether this is an interdisciplinary progress note.
        /// </summary>
        [NonSerialized]
        public static readonly IReportType ID_NOTE_TYPE = new IDNoteReportType();

        /// <summary>
        /// Determines whether this is an interdisciplinary progress note.
        /// </summary>
        [NonSerialized]
        public static readonly IReportType ID_NOTE_WITH_ADDENDA_TYPE = new IDNoteWithAddendaReportType();

        /// <summary>
        /// This is the default report type.
        /// </summary>
        [NonSerialized]
        public static readonly IReportType PLAIN_REPORT_TYPE = new PlainReportType();

        /// <summary>
        /// This is the default report type.
        /// </summary>
        [NonSerialized]
        public static readonly IReportType PLAIN_REPORT_WITH_ADDENDA_TYPE = new PlainReportTypeWithAddenda();

        /// <summary>
        /// Various formats of reports could exist...while there are highly generic implementations, this is a 'known type'
        /// </summary>
        private string _title;

        
        /// <summary>
        /// This is the number of images attached to this report.  This may or may not be a relevant field.
        /// But it has been for CPRS-related types - mostly for miscellaneous forms that need to be produced
        /// paper form.
        /// </summary>
        private int imageCount;

        /// <summary>
        /// This is a textual value in most LTC-related formats; many things kept in text in the general case
        /// </summary>
        private string location;

        /// <summary>
        /// Useful for OTHER-systems integration and also for ID_NOTEs
        /// Useful for data snapshots too  :-D
        /// </summary>
        private string originalReportID;

        /// <summary>
        /// The original string representation(s) of the report.
        /// </summary>
        private string text;

        /// <summary>
        /// Plain Timestamp, that as best as we can match up with VistA content
        /// </summary>
        private IMdoDate timestamp;

        /// <summary>
        /// Maintain ASCII-art style 'Tree', by keeping lineage like "/0/1/3/" to show that it is 3 nodes
        /// out from root node:   Top--Node0 |-Node1 | |-Node2 | |-->Node3, etc..
        /// </summary>
        protected string treePath;

        /// <summary>
        /// Url to the link on Report's site to access the report (typically
        /// RESTful, and particularly applicable for mini-apps in VistaWeb)
        /// </summary>
        protected string url;

        protected string _mimeType;

        /// <summary>Who created it?</summary>
        /// <returns> Person
        /// </returns>
        virtual public person.IAuthor Author
        {
            get { return author; }
            set { author = value; }
        }

        /// <summary>How many images does it encompass</summary>
        /// <returns> integer
        /// </returns>
        public virtual int ImageCount
        {
            get
            {
                return imageCount;
            }

            set
            {
                imageCount = value;
            }
        }

        /// <summary>Where did it come from?</summary>
        /// <returns> String
        /// </returns>
        virtual public System.String Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        /// <summary> What is the original report ID?</summary>
        /// <returns> String
        /// </returns>
        virtual public System.String OriginalReportID
        {
            get
            {
                return originalReportID;
            }

            set
            {
                originalReportID = value;
            }
        }

        /// <summary> </summary>
        /// <returns> IReportType
        /// </returns>
        /// <param name="type">
        /// </param>
        virtual public IReportType ReportType
        {
            get
            {
                return reportType;
            }
            set
            {
                reportType = value;
            }
        }

        /// <summary> What was the timeStamp?</summary>
        /// <returns> IMdoDate
        /// e.g.  the result of VistA FMDate.compareTo
        /// </returns>
        virtual public IMdoDate Timestamp
        {
            get
            {
                return timestamp;
            }

            set
            {
                timestamp = value;
            }
        }

        /// <summary> Return the title field of the ReportBlip if a title has been previously set via setTitle.  Otherwise, return null.</summary>
        /// <returns> String
        /// </returns>
        virtual public System.String Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
            }
        }

        /// <summary> </summary>
        /// <returns> String
        /// </returns>
        virtual public System.String TreePath
        {
            get
            {
                return treePath;
            }

            set
            {
                treePath = value;
            }
        }

        /// <summary> </summary>
        /// <returns> String
        /// </returns>
        public virtual string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        /// <summary>Accessor method for the name property, which is the title
        /// 
        /// </summary>
        /// <returns> String
        /// 
        /// </returns>
        public virtual string Name
        {
            get
            {
                // Name and Title are one value, so setting either one changes both.
                return Title;
            }
            set
            {
                Title = value;
            }
        }

        /// <summary> Accessor method for the value field of the MetaBlip object</summary>
        /// <returns> String
        /// 
        /// </returns>
        public virtual string Text
        {
            get { return text; }
            set
            {
                // Assigning any text, null included, marks the detail as set, so
                // IsCheckedForDetail turns true.
                text = value;
                _detailSet = (true);
            }
        }

        /// <summary> Accessor method for the mime type property.
        /// 
        /// </summary>
        /// <returns> String
        /// 
        /// </returns>
        public virtual string MimeType
        {
            get { return _mimeType; }
            set { _mimeType = value; }
        }

        /// <summary>
        /// This flag is kept apart from _detailSet, so a report can be checked for detail and also
        /// have its detail fail.
        /// </summary>
        protected bool _detailErroredOut = false;
		
        protected bool _detailSet = false;

        private person.IAuthor author;

        /// <summary>
        /// Every new report starts with the shared PLAIN_REPORT_TYPE instance, so a report never
        /// given a type is plain.
        /// </summary>
        private IReportType reportType = PLAIN_REPORT_TYPE;

        /// <summary> This is the constructor - a facade that merely sets the type to the ReportBlip generic type.</summary>
        public Report()
        {    
        }

        /// <summary>
        /// Reads and writes the same flag the Text setter raises. Setting it false after text was
        /// assigned leaves the text in place.
        /// </summary>
        public virtual bool IsCheckedForDetail
        {
            get
            {
                return _detailSet;
            }

            set
            {
                _detailSet = value;
            }

        }

        public virtual bool IsDetailErroredOut
        {
            get
            {
                return _detailErroredOut;
            }

            set
            {
                this._detailErroredOut = value;
            }

        }

        /// <summary> Is there an image attached?</summary>
        /// <returns> boolean
        /// </returns>
        virtual public bool IsImagePresent
        {
            get
            {
                // Derived from the count: 0 or a negative count means no image.
                return (imageCount > 0);
            }
        }

	    /// <summary> </summary>
	    /// <param name="name">
	    /// </param>
	    /// <param name="data">
	    /// </param>
	    /// <param name="str">
	    /// </param>
	    protected virtual void maybeWriteData(System.String name, System.Object data, StringBuilder str)
        {
            // Null values are skipped entirely, label included. Any other value appends "
            // name:value" using the value's ToString, e.g. " title:Discharge".
            if (data != null)
            {
                str.Append(' ');
                str.Append(name);
                str.Append(':');
                str.Append(data);
            }
        }

	    /// <summary> </summary>
	    /// <returns> String
	    /// </returns>
	    public override System.String ToString()
        {
            StringBuilder str = new StringBuilder();
            // The base part comes first, then the fields in a fixed order. The two detail flags
            // are always appended, even when false.
            str.Append(base.ToString());
            maybeWriteData("timestamp", Timestamp, str);
            maybeWriteData("title", Title, str);
            maybeWriteData("author", Author, str);
            maybeWriteData("location", Location, str);
            maybeWriteData("text", Text, str);
            maybeWriteData("originalReportId", OriginalReportID, str);
            int images = ImageCount;
            // An image count of 0 is left out; the other fields are left out only when null.
            if (images > 0)
            {
                str.Append(" imageCount:");
                str.Append(images);
            }
            maybeWriteData("id", Id, str);
            maybeWriteData("reportType", ReportType, str);
            maybeWriteData("treePath", TreePath, str);
            maybeWriteData("url", Url, str);
            maybeWriteData("altSiteId", AlternateSiteId, str);
            maybeWriteData("mimeType", MimeType, str);
            str.Append(" detailErroredOut:");  str.Append(IsDetailErroredOut);
            str.Append(" detailSet:");  str.Append(IsCheckedForDetail);
            return str.ToString();
        }		
    }
}
