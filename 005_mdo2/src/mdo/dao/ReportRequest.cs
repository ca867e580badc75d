/*
 * Holds the inputs of one report request: user, patient, report type, site id, detail id, time
 * interval, record limit and extra parameters. Every constructor overload chains back to the
 * private one, and each fills only the fields it takes. The cloneWith methods copy every field
 * through cloneThis and then change one. Dispose resets all fields, and ToString prints only the
 * fields that are set.
 */
using System.Text;
using veldania.med.mdo.dao;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.dao
{
	public class ReportRequest : IReportRequest
	{
		private ReportRequest()
		{
			// -1 means no record limit. ToString prints the limit only when it is above 0, and
			// Dispose restores -1.
			this.recLimit = -1;
		}

		public ReportRequest( IUser user, IPatient patient ) : this()
		{   
			_user = user;
			_patient = patient;
		}

		public ReportRequest( IUser user, string reportType ) : this()
		{   _user = user;
			_reportType = reportType;
		}

		public ReportRequest( IUser user, IPatient patient, string reportType ) : this( user, patient )
		{   
			_reportType = reportType;
		}

		public ReportRequest( IUser user, IPatient patient, ITimeInterval time ) : this( user, patient )
		{   timeInt = time;
		}

		public ReportRequest( IUser user, IPatient patient, ITimeInterval time, int recLimit ) : this( user, patient, time )
		{   this.recLimit = recLimit;
		}

		/// <summary>
		/// This overload takes its strings in the order report type then site id, while the
		/// detailId overload below takes site id before patient and report type. All are plain
		/// strings, so passing them in the wrong order compiles and silently swaps report type and
		/// site id.
		/// </summary>
		public ReportRequest( IUser user, string reportType, string siteId, IPatient patient ) : this()
		{
			_user = user;
			_reportType = reportType;
			_siteId = siteId;
			_patient = patient;
		}

		public ReportRequest( IUser user, string siteId, IPatient patient,
			string reportType, string detailId ) : this( user, reportType, siteId, patient )
		{
			_detailId = detailId;
		}

		public ReportRequest( IUser user, string reportType, IPatient patient,
			ITimeInterval time, int recLimit ) : this( user, patient, time, recLimit )
		{   _reportType = reportType;
		}

		public ReportRequest( IUser user, string reportType, IPatient patient,
			ITimeInterval time ) : this( user, patient, time )
		{   _reportType = reportType;
		}

		public ReportRequest( IUser user, string siteId, IPatient patient,
			string reportType, string detailId, object[] otherStuff ) : this( user, siteId, patient, reportType, detailId )
		{   _otherParams = otherStuff;
		}

		/// <summary>
		/// This is a shallow copy: the clone holds the same patient, user, interval and otherParams
		/// array references. A change to one of those objects therefore shows in both requests. Any
		/// new field must be copied here too, or clones lose it.
		/// </summary>
		protected virtual ReportRequest cloneThis()
		{   ReportRequest req = new ReportRequest();
			req._otherParams = this._otherParams;
			req._patient = this._patient;
			req._reportType = this._reportType;
			req._siteId = this._siteId;
			req._user = this._user;
			req.timeInt = this.timeInt;
			req.recLimit = this.recLimit;
			req._detailId = this._detailId;
			return req;
		}

#region IReportRequest impl
		/// <summary>
		/// Returns a new request and leaves the original's report type unchanged, like the other
		/// cloneWith methods.
		/// </summary>
		public virtual IReportRequest cloneWithNewReportType( string reportType )
		{   ReportRequest rv = cloneThis();
			rv._reportType = reportType;
			return rv;
		}

		public virtual IReportRequest cloneWithNewSiteId( string newSiteId )
		{   ReportRequest rv = cloneThis();
			rv._siteId = newSiteId;
			return rv;
		}

		public virtual IReportRequest cloneWithNewTimeInterval( ITimeInterval newTime )
		{
			ReportRequest rv = cloneThis();
			rv.timeInt = newTime;
			return rv;
		}

		/// <summary>
		/// Only clears references. The user and patient objects themselves are not disposed here.
		/// </summary>
		public virtual void Dispose()
		{   _user = null;
			_patient = null;
			_siteId = null;
			_otherParams = null;
			timeInt = null;
			_reportType = null;
			recLimit = -1;
			_detailId = null;
		}

		public virtual object[]
			OtherParameters
		{
			get{ return _otherParams; }
		}

		public virtual IPatient
			Patient
		{
			get{ return _patient; }
		}

		public virtual int
			RecordLimit
		{
			get{ return recLimit; }
		}

		public virtual string
			ReportType
		{
			get{ return _reportType; }
			// ReportType is the only property with a setter. After construction, the other fields
			// change only through cloneWith copies or Dispose.
			set{ _reportType = value; }
		}

		public virtual string
			SiteId
		{
			get{ return _siteId; }
		}

		public virtual ITimeInterval
			TimeInterval
		{
			get{ return timeInt; }
		}

		public virtual IUser
			User
		{
			get{ return _user; }
		}

		public virtual string
			DetailId
		{
			get{ return _detailId; }
		}
#endregion

		/// <summary>
		/// Each field that is set adds "name=value " with a trailing space. For example, a user
		/// with a primary site id gives "user=NAME,ID,siteId=SITE ", and a limit of 50 then adds
		/// "recordLimit=50 ".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			IUser user = this._user;
			if ( user != null )
			{   sb.Append( "user=" );
				sb.Append( user.PrimaryName );
				if ( user.PrimarySiteId != null )
				{   sb.Append( ',' );
					sb.Append( user.PrimarySiteId.Id );
					sb.Append( ',' );
					sb.Append( "siteId=" );
					sb.Append( user.PrimarySiteId.SiteId );
				}
				sb.Append( ' ' );
			}
			ITimeInterval ti = this.timeInt;
			if ( ti != null )
			{   sb.Append( "timeInterval=" );
				sb.Append( ti );
				sb.Append( ' ' );
			}
			IPatient pt = this._patient;
			if ( pt != null )
			{   sb.Append( "patient=" );
				sb.Append( pt );
				sb.Append( ' ' );
			}
			string typeString = this._reportType;
			if ( typeString != null )
			{   sb.Append( "reportType=" );
				sb.Append( typeString );
				sb.Append( ' ' );
			}
			int record = this.recLimit;
			if ( record > 0 )
			{   sb.Append( "recordLimit=" );
				sb.Append( record );
				sb.Append( ' ' );
			}
			string siteId = this._siteId;
			if ( siteId != null )
			{   sb.Append( "siteId=" );
				sb.Append( siteId );
				sb.Append( ' ' );
			}
			string detailId = this._detailId;
			if ( detailId != null )
			{   sb.Append( "detailId=" );
				sb.Append( detailId );
				sb.Append( ' ' );
			}
			object[] otherParams = this._otherParams;
			// Each extra parameter is put in brackets and separated by commas, so {"a", 3} prints
			// as "otherParams=[a],[3] ". An empty array prints nothing.
			if ( otherParams != null && otherParams.Length > 0 )
			{
				sb.Append( "otherParams=" );
				for ( int i = 0; i < otherParams.Length; i++ )
				{
					if ( i != 0 ) sb.Append( ',' );
					sb.Append( '[' );
					sb.Append( otherParams[i] );
					sb.Append( ']' );
				}
				sb.Append( " " );
			}
			return sb.ToString();
		}

		protected object[] _otherParams;
		protected IPatient _patient;
		protected string _reportType;
		protected string _siteId;
		protected IUser _user;
		protected int recLimit;
		protected ITimeInterval timeInt;
		protected string _detailId;
	} // end class
} // end namespace
