/*
 * Holds the settings that Cds2DataSourceDao reads through getCdsDaoContext. For each data type
 * there is a VhimHandlingParameters entry (template name, filter id and parser) and an
 * IErrorFactory. It also holds the shared reader, the filter template group, the error tag name
 * and the error-tolerance flag. It extends DaoContext, so detail availability, protocol and
 * timeout come from the base class. The two error factories at the end turn a failure into a list
 * holding one error item, which getData returns in place of parsed rows.
 */
using System;
using System.Collections;
using Antlr.StringTemplate;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao.cds {

	/**
	 * Serves as the repository for CDS data retrieval parameters, which are string templates
	 * used to create the requests.
	 */
	public class CdsDaoContext : DaoContext, ICdsDaoContext {
		
		#region members
		/// <summary>
		/// Milliseconds, following DaoContext.Timeout, so 120000 is two minutes; the constructor
		/// uses it to replace the -1 the base class starts with.
		/// </summary>
		protected const int DEFAULT_TIMEOUT = 120000;
		protected VhimHandlingParameters allergyParams;
		/// <summary>
		/// Each error factory starts as a default instance, so getData has a factory to call even
		/// when none is configured; the setters may replace them.
		/// </summary>
		protected IErrorFactory allergyErrorfactory = new AllergyErrorFactory();
		protected bool chemHemExcluded;
		protected string dateTimePattern;
		protected IErrorFactory labErrorFactory = new ChemHemErrorFactory();
		protected VhimHandlingParameters labParams;
		/// <summary>
		/// Cds2DataSourceDao turns this into the tags "&lt;errorSection&gt;" and
		/// "&lt;/errorSection&gt;". A reply containing the opening tag counts as an error, and the
		/// text from that tag through the first closing tag becomes the logged message.
		/// </summary>
		protected string errorTagName = "errorSection";
		protected StringTemplateGroup filterTemplateGroup;
		/// <summary>
		/// Left at true, getData logs a reply's error section and still goes on to parse the reply
		/// instead of returning the error factory's list.
		/// </summary>
		protected bool errorTolerant = true;
		protected VhimHandlingParameters rxopParams;
		protected VhimHandlingParameters rxopDetailParams;
		protected IErrorFactory rxopErrorFactory = new RxopErrorFactory();
		protected IVhimReadable vhimReader;
		protected VhimHandlingParameters vitalsParams;
		protected IErrorFactory vitalsErrorFactory = new VitalsErrorFactory();
		#endregion members

		#region ctors
		/// <summary>
		/// Sets the values through the inherited virtual properties, replacing the base defaults of
		/// -1 and an unset protocol.
		/// </summary>
		public CdsDaoContext() {
			Timeout = DEFAULT_TIMEOUT;
			Protocol = "CDS";
		}
		#endregion ctors

		#region getters & setters

		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getAllergyRptErrFac */
		public IErrorFactory AllergyErrorFactory {
			get { return allergyErrorfactory; }
			set { allergyErrorfactory = value; }
		}
			
		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getAllergyRptCdsParams */
		public VhimHandlingParameters AllergyParams {
			get { return allergyParams; }
			set { allergyParams = value; }
		}

		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getDateTimePattern */
		public string DateTimePattern {
			get { return dateTimePattern; }
			set { dateTimePattern = value; }
		}
		
		/** the name of the error tag, without the enclosing '<' and '>' */
		public string ErrorTagName {
			get { return errorTagName; }
			set { errorTagName = value; }
		}
		
		/** Group containing String templates that are merged to make XML request to CDS */
		public StringTemplateGroup FilterTemplateGroup {
			get { return filterTemplateGroup; }
			set { filterTemplateGroup = value; }
		}
		
		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getLabErrorFactory */
		public IErrorFactory LabErrorFactory {
			get { return labErrorFactory; }
			set { labErrorFactory = value; }
		}

		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getLabParams */
		public VhimHandlingParameters LabParams {
			get { return labParams; }
			set { labParams = value; }
		}

		/// <summary>
		/// Used by setRxopDetailText; setDetailText casts its parser's result to a string, not to a
		/// list as getData does.
		/// </summary>
		public VhimHandlingParameters RxopDetailParams {
			get { return rxopDetailParams; }
			set { rxopDetailParams = value; }
		}
				
		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getRxOpErrorFactory */
		public IErrorFactory RxopErrorFactory {
			get { return rxopErrorFactory; }
			set { rxopErrorFactory = value; }
		}
		
		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getRxopCdsParams */
		public VhimHandlingParameters RxopParams {
			get { return rxopParams; }
			set { rxopParams = value; }
		}

		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#VhimReader */
		public IVhimReadable VhimReader {
			// getData and setDetailText call readClinicalData on this reader with the template id,
			// filter XML, filter id and request id. If the reader is null, the resulting exception
			// is caught there and reported as an error item or as an errored-out detail.
			get { return vhimReader; }
			set { vhimReader = value; }
		}
	
		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getVitalsCdsParams */
		public VhimHandlingParameters VitalParams {
			get { return vitalsParams; }
			set { vitalsParams = value; }
		}

		/** @see veldania.med.mdo.dao.cds.ICdsDaoContext#getVitalsErrorFactory */
		public IErrorFactory VitalsErrorFactory {
			get { return vitalsErrorFactory; }
			set { vitalsErrorFactory = value; }
		}
			
		/** @return value of isChemHemExcluded */
		public bool IsChemHemExcluded {
			get { return chemHemExcluded; }
			set { chemHemExcluded = value; }
		}
	
		/** if true, do not return error messages for this context */
		public bool IsErrorTolerant {
			get { return errorTolerant; }
			set { errorTolerant = value; }
		}
			
		#endregion getters & setters
	}

	/// <summary>
	/// Both overloads go through getChemHemError; a plain message is wrapped in a new Exception so
	/// it takes the same path as a caught exception.
	/// </summary>
	public class ChemHemErrorFactory : IErrorFactory {
		public IList getErrorItemList ( ISite site, Exception ex, string protocol ) {
			return CollectionUtils.getListOfOneItem( ErrorDataHelper.getChemHemError( site, ex, protocol ) );
		}

		public IList getErrorItemList ( ISite site, string message, string protocol ) {
			return CollectionUtils.getListOfOneItem( ErrorDataHelper.getChemHemError( site, new Exception( message ), protocol ) );
		}
	}

	/// <summary>
	/// The message overload passes the message twice to getRxopError, while the exception overload
	/// passes the exception once.
	/// </summary>
	public class RxopErrorFactory : IErrorFactory {
		public IList getErrorItemList ( ISite site, Exception ex, string protocol ) {
			return CollectionUtils.getListOfOneItem( ErrorDataHelper.getRxopError( site, ex, protocol ) );
		}
		
		public IList getErrorItemList ( ISite site, string message, string protocol ) {
			return CollectionUtils.getListOfOneItem( ErrorDataHelper.getRxopError( site, message, message, protocol ) );
		}
	}
	
} // end namespace
