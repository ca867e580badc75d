using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using log4net;

using Antlr.StringTemplate;

using veldania.med.garrolor.util;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao.cds {

	/**
	 * DAO implementation to retrieve MDO objects from VistaWeb data.
	 * Retrieves data in XML format and parses it with the configured parser.
	 */
	public class Cds2DataSourceDao : AbstractDataSourceDao, ICds2DataSourceDao {
		/// <summary>
		/// This is the first segment of every request id built by getRequestId.
		/// </summary>
		protected const string VISTA_WEB = "vistaweb";

		#region ctors and methods

		public Cds2DataSourceDao() {}

		/// <summary>
		/// Throws ArgumentException with the given message rather than ArgumentNullException.
		/// </summary>
		protected virtual void assertNotNull ( Object item, string nullMessage ) {
			if ( item == null ) {
				throw new ArgumentException( nullMessage );
			}
		}

		/** @see veldania.med.mdo.dao.IExternalConnection#cancel */
		public virtual void cancel() {}
		
		/** @see veldania.med.mdo.dao.IExternalConnection#connect */
		public override int connect() {
			// No connection is opened. Callers only get this fixed value back.
			return 14;			// VistaWeb PATH port
		}
		
		/** @see veldania.med.mdo.dao.IExternalConnection#disconnect */
		public override void disconnect() {}
		
		/** @see veldania.med.mdo.dao.IAllergyRptDao#getAllergyRptMDOs */
		public override IList getAllergyRptMDOs( IPatient pt, ITimeInterval interval ) {
			// The patient argument is not used. The id comes from LocalPatientId, which
			// setupVisitor sets.
			ICdsDaoContext ctx = getCdsDaoContext();
			
			// this comes down as AllergyContainer, the superclass of AllergyRpt
			return getData( LocalPatientId, interval, ctx.AllergyParams, ctx.AllergyErrorFactory );
		}

		/** @see veldania.med.mdo.dao.ISourceAware#getAuthenticationSource */
		public virtual string AuthenticationSource {
			get { return source; }
			set { source = value; }
		}
		
		protected virtual ICdsDaoContext getCdsDaoContext () {
			return (ICdsDaoContext) _daoContext;
		}

		/**
		 * Retrieves the data with the specified handling parameter array.
		 */
		public virtual IList getData ( string patientId, ITimeInterval interval, VhimHandlingParameters parms, IErrorFactory errorFactory ) {
			return getData( patientId, interval, parms, errorFactory, 100000 );
		}

		/**
		 * Retrieves the data with the specified handling parameter array.
		 */
		protected virtual IList getData ( string patientId, ITimeInterval timeInterval, VhimHandlingParameters vhimParams, 
				IErrorFactory errorFactory, int maxRecs ) {
			// if time interval not set, create an interval that will cover most date cases
			if ( timeInterval == null ) {
				// A null interval is replaced here, so the filter template always receives an
				// interval.
				timeInterval = TimeInterval.createAllDatesInterval();
			}

			bool isDebug = logger.IsDebugEnabled;	// check once for performance

			if ( isDebug ) logger.Debug( "getting connection" );

			string xml = null;
			// Any failure while building the filter, the request id or reading the data is logged
			// and turned into error rows from errorFactory instead of propagating.
			try {
				string filterData = getFilterData( vhimParams, new VhimRequestParameters( user, patientId, timeInterval ) );
				string requestId = getRequestId( vhimParams, patientId );

				if ( isDebug ) {
					StringBuilder log = new StringBuilder();
					log.Append( "calling readClinicalData with templateId='" );
					log.Append( vhimParams.templateId );
					log.Append( "' filterData='" );
					log.Append( filterData );
					log.Append( "' filterId='" );
					log.Append( vhimParams.filterId );
					log.Append( "' requestId='" );
					log.Append( requestId );
					log.Append( "'" );
					logger.Debug( log.ToString() );
				}
				xml = getCdsDaoContext().VhimReader.readClinicalData( vhimParams.templateId, 
					filterData, vhimParams.filterId, requestId );

				// An error section is always logged. If the context is error tolerant, the
				// response, error section included, goes on to be parsed.
				if ( isCdsError ( xml ) ) {
					string errorMessage = getErrorMessage( xml );
					logger.Error( errorMessage );
					if ( ! getCdsDaoContext().IsErrorTolerant ) {
						return errorFactory.getErrorItemList( Site, errorMessage, Protocol );
					}
				}
				// An empty or whitespace response returns null, not an empty list, so callers must
				// handle null.
				if ( xml == null || xml.Trim().Length < 1 ) {
					if ( isDebug ) {
						logger.Debug( requestId + " had no data; returning empty list" );
					}
					return null;
				}
			}
			catch ( Exception ex ) {
				logger.Error( Site.Id + " error retrieving " + vhimParams.name + " data", ex );
				return errorFactory.getErrorItemList( Site, ex, Protocol );
			}

			// A parse failure, a result that is not an IList, or a row that is not an IMdoRow in
			// setupCommon all end up here as error rows.
			try {
				if ( isDebug ) {
					logger.Debug ( "parsing data '" + xml + "'" );
				}
				// parser parses objects, which can be Observations or aggregated lists
				IList rows = (IList) vhimParams.parser.parse( xml );
				// if no rows were returned, but object itself is not null, we got data but it was
				// not good for this patient.
				if ( rows == null || rows.Count < 1 ) {
					if ( isDebug ) {
						logger.Debug( "parsed data returned no records; returning null list" );
					}
					return null;
				}
				if ( isDebug ) {
					logger.Debug( "setting up common row values" );
				}
				// set the protocol and site values for these rows
				setupCommon( rows, vhimParams );

				if ( isDebug ) {
					logger.Debug( "returning " + rows.Count + " rows" );
				}
				
				return rows;
			}
			catch ( Exception ex ) {
				logger.Error( Site.Id + " parse exception parsing return data", ex );
				return errorFactory.getErrorItemList( Site, ex, Protocol );
			}
		}

		/** extracts the error message from xml returned by VHIM, if there is one
			@return empty string if no error section found, otherwise returns string from start to 
			end tag of first error section.
		*/
		protected virtual string getErrorMessage ( string message ) {
			// The result includes both tags. Example: with tag name "err", "a<err>x</err>b" gives
			// "<err>x</err>", since 7 - 1 + 6 = 12 characters. Only the first close tag is used,
			// and if it comes before the open tag the result is "".
			if ( message == null ) return "";

			int openTagPos = message.IndexOf( getErrorTagOpen() );
			if ( openTagPos < 0 ) return "";
			
			string closeTag = getErrorTagClose();
			int closeTagPos = message.IndexOf( closeTag );
			if ( closeTagPos < 0 || closeTagPos < openTagPos ) return "";
			
			return message.Substring( openTagPos, closeTagPos - openTagPos + closeTag.Length );
		}

		protected virtual string getErrorTagClose () {
			return "</" + getCdsDaoContext().ErrorTagName + ">";
		}

		protected virtual string getErrorTagOpen () {
			return "<" + getCdsDaoContext().ErrorTagName + ">";
		}

		/**
		 * Uses the string template XML filter templates to generate the valid XML request to
		 * send to VistaWeb to perform the VHIM-invoking request. Each template has a name attribute
		 * and we can look the ST up via that name.
		 */
		protected virtual string getFilterData ( VhimHandlingParameters handlingParams, VhimRequestParameters parms ) {
			// The group must hold a template named after the handling parameters' name.
			StringTemplate st = getCdsDaoContext().FilterTemplateGroup.GetInstanceOf( handlingParams.name );
			st.SetAttribute( "params", parms );
			st.SetAttribute( "filterId", handlingParams.filterId );

			if ( logger.IsDebugEnabled ) {
				logger.Debug( st );
			}
			return st.ToString();
		}

		/** @see veldania.med.mdo.dao.ISourceAware#getLocalPatientId */
		public override string LocalPatientId {
			get { return patientId; }
			set { patientId = value; }
		}

	    /**
		 * Unique for every request == source '.' name '.' dfn '.' timestamp 
		 */
		protected virtual string getRequestId ( VhimHandlingParameters parms, string ptId ) {
			// With name "vitals", user site "a:b" and patient "42", this gives
			// "vistaweb.vitals.a:b.42.<ticks>". Without a user, "user_not_known" stands in for the
			// site part. The ticks are the only part that changes between calls.
			StringBuilder requestId = new StringBuilder();
			requestId.Append( VISTA_WEB );
			requestId.Append( '.' );
			requestId.Append( parms.name );
			requestId.Append( '.' );
			if ( user != null && user.PrimarySiteId != null ) {
				requestId.Append( user.PrimarySiteId.Id );
				requestId.Append( ':' );
				requestId.Append( user.PrimarySiteId.SiteId );
			}
			else {
				requestId.Append( "user_not_known" );
			}
			requestId.Append( '.' );
			requestId.Append( ptId );
			requestId.Append( '.' );
			requestId.Append( DateTime.Now.Ticks );
			return requestId.ToString();
		}
		
		/** @see veldania.med.mdo.dao.IRxTransactionDao#getRxTransactionMDOs */
		public override IList getRxopMDOs( IPatient pt, ITimeInterval interval ) {
			ICdsDaoContext ctx = getCdsDaoContext();
			// Like allergies, this reads LocalPatientId and not the patient argument.
			return getData( LocalPatientId, interval, ctx.RxopParams, ctx.RxopErrorFactory );
		}

		/** @see veldania.med.mdo.dao.ISourceAware#getSource */
		public override string Source {
			get { return source; }
			set { source = value; }
		}
		
		/** @see veldania.med.mdo.dao.IVitalDao#getVitalMDOs */
		public override IList getVitalsMDOs( IPatient patient, ITimeInterval timeInterval, int nrex ) {
			// getData already turns fetch and parse failures into error rows. This catch covers
			// what escapes it, such as a failed context cast, and returns a vitals error
			// observation.
			try {
				ICdsDaoContext ctx = getCdsDaoContext();
				return getData( LocalPatientId, timeInterval, ctx.VitalParams, ctx.VitalsErrorFactory, nrex );
			}
			catch ( Exception ex ) {
				return ErrorDataHelper.getVitalsErrorObservation( ex, Site, 
					"error retrieving and parsing vitals", "ERROR", null );
			}
		}

		/** examines the message returned from VHIM to determine if it is an error message or not */
		protected virtual bool isCdsError ( string message ) {
			// This is a plain substring search for the exact open tag. An open tag that carries
			// attributes does not match.
			return message != null && message.IndexOf( getErrorTagOpen() ) > -1;
		}

		public virtual void setAllergyDetailText ( IAllergyRpt allergyRec ) {}
		public virtual void setConsultDetail ( IConsultVA rec ) {}
		
		/**
		 * Template method to gather detail text according to parameters and set into appropriate
		 * member of detail.
		 */
		protected virtual void setDetailText( VhimHandlingParameters vhimParams, string patientId, IDetailErrorAware detail ) {

			bool isDebug = logger.IsDebugEnabled;	// check once for performance

			// Null arguments throw here, before any request, instead of marking the detail as
			// errored out.
			assertNotNull( vhimParams, "vhimParams for setDetailText is null" );
			assertNotNull( detail, "detail item for setDetailText is null" );
			
			if ( isDebug ) logger.Debug ( "started setDetailText for " + detail );

			string xml = null;
			try {
				// The detail must be IIdentifiable, and its Id goes into the filter in place of a
				// time interval. A failed cast is caught below and marks the detail errored out.
				string filterData = getFilterData( vhimParams, new VhimRequestParameters( user, patientId, ((IIdentifiable) detail).Id ) );
				string requestId = getRequestId( vhimParams, patientId );

				if ( isDebug ) {
					StringBuilder log = new StringBuilder();
					log.Append( "calling readClinicalData with templateId='" );
					log.Append( vhimParams.templateId );
					log.Append( "' filterData='" );
					log.Append( filterData );
					log.Append( "' filterId='" );
					log.Append( vhimParams.filterId );
					log.Append( "' requestId='" );
					log.Append( requestId );
					log.Append( "'" );
					logger.Debug( log.ToString() );
				}
				xml = getCdsDaoContext().VhimReader.readClinicalData( vhimParams.templateId, 
					filterData, vhimParams.filterId, requestId );

				// Unlike getData, error tolerance is not consulted here. An error section always
				// clears the text and marks the detail errored out.
				if ( isCdsError ( xml ) ) {
					string errorMessage = getErrorMessage( xml );
					
					logger.Error( errorMessage );
					detail.Text = null;
					detail.IsDetailErroredOut = true;
					return;
				}
				// An empty response is only logged. It still goes on to be parsed.
				if ( xml == null || xml.Trim().Length < 1 ) {
					if ( isDebug ) {
						logger.Debug( requestId + " had no data; returning empty string" );
					}
				}
			}
			catch ( Exception ex ) {
				logger.Error( Site.Id + " error retrieving " + vhimParams.name + " data", ex );
				detail.Text = null;
				detail.IsDetailErroredOut = true;
				return;
			}

			try {
				if ( isDebug ) {
					logger.Debug ( "parsing data '" + xml + "'" );
				}
				// parse the xml into one text item, set the value in the detail object
				string detailText = (string) vhimParams.parser.parse( xml );
				if ( detailText == null || "".Equals( detailText.Trim() ) ) {
					if ( isDebug ) {
						logger.Debug( "parsed data returned no text" );
					}
					// Don't return; set the null value because some items don't have detail
				}
				// Null or blank text is stored and still counts as success.
				detail.Text = detailText;
				detail.IsDetailErroredOut = false;
			}
			catch ( Exception ex ) {
				logger.Error( Site.Id + " parse exception parsing return data", ex );
				detail.IsDetailErroredOut = true;
				detail.Text = null;
			}
		}

		public virtual IInstitutionRefDao InstitutionRefDao {
			get { return instRefDao; }
			set { instRefDao = value; }
		}
		
		public virtual void setOrderDetail ( ICurrentOrder rec ) {}

		public virtual void setRxopDetailText ( IRxop rxRec ) {
			setDetailText( getCdsDaoContext().RxopDetailParams, patientId, rxRec );
		}

		/// <summary>
		/// Rows are changed in place. Each must be an IMdoRow, and detail availability is looked up
		/// once per call.
		/// </summary>
		protected virtual void setupCommon ( IList items, VhimHandlingParameters parms ) {
			if ( items != null && items.Count >= 1 ) {

				// retrieve detail objects for flexibility and performance
				bool isDetailAvailable = _daoContext.isDetailAvailable( parms.name );
				
				for ( int i = 0; i < items.Count; i++ ) {
					IMdoRow item = (IMdoRow) items[i];
					
					// since this class extracts from vhim, no error entries are returned
					// since we're checking for null response from VHIM, if we get a response
					// at all it is not an error entry
					item.IsErrorEntry = false;
					
					item.Protocol = Protocol;
					item.SiteId = Site.Id;
					item.IsDetailAvailable = isDetailAvailable;
				}
			}
		}
		
		/** @see veldania.med.mdo.api.Visitor#setupVisitor */
		public override void setupVisitor ( IUser aUser, ISite aSite, IPatient pat ) {
			// This must run before any data call, because it sets the user, site and patient id
			// that getData and getRequestId read. A null patient leaves the previous patient id in
			// place.
			user = aUser;
			this.site = aSite;
			if ( pat != null ) {
				patientId = pat.Id;
				pat.addSiteId( Site.Id, pat.Id );
			}
		}
		
		#endregion ctors and methods
		
		#region members

		protected IInstitutionRefDao instRefDao;
		protected string patientId;
		protected string source;
		protected IUser user;
		protected IVhimReadable vhimReader;
		
		#endregion members
	} // end class Cds2DataSourceDao
	
} // end namespace
