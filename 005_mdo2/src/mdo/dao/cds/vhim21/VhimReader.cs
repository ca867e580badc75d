/*
 * Wraps a CDS II read: it checks that its injected collaborators are present, confirms the service
 * is alive, calls it, and optionally passes the returned VHIM text through an injected
 * business-logic evaluator. Each failure, whether missing setup, a dead service, a thrown call or
 * a failed evaluator, is logged and reported through the returned string built by getErrorMessage
 * rather than thrown. The properties must be set before readClinicalData is called. Evaluator and
 * IgnoreEvaluatorErrors are optional.
 */
using System;
using System.Text;
using log4net;

using veldania.med.cds.client;
using veldania.med.garrolor.text;
using veldania.med.garrolor.xml;

namespace veldania.med.mdo.dao.cds.vhim21
{
    /**
	 * This reads clinical data from CDS II and then applies any business logic rules
	 * for the incoming data from CDS II.
	 *
	 * The business logic is injected and may or may not be active in all implementations.
	 * The business logic applies to the native VHIM format ONLY.  (This means the output
	 * format of CDS II.
	 */
    public class VhimReader : AbstractXmlNamespaceUser, IVhimReadable, IEvaluatorAware
    {
        #region Constants

        /** this is prefix for XPath expressions in the filter IDs */
        protected const String XPATH_PREFIX = "xpath:";

        #endregion

        #region Member data

        protected ClinicalDataServiceInterface _cdsInterface;
        protected String _errorMsg;
        /// <summary>
        /// When true, a failing evaluator yields the unprocessed data instead of an error message.
        /// </summary>
        protected bool _ignoreVhimBlErrors;
        protected ILog logger;
        protected ISimpleTemplateHelper _template;
        /// <summary>
        /// Optional; when null the CDS result is returned unchanged.
        /// </summary>
        protected IEvaluator _vhimBL;

        #endregion
        #region Constructors

        public VhimReader()
        {
            // GetType gives the runtime type, so subclasses log under their own name.
            logger = LogManager.GetLogger(GetType());
        }
        #endregion

        /**
         * @return an error string if there are any problems with what
         * has be injected into this instance.
         */
        protected virtual String getAssertErrors()
        {
            // Each missing collaborator appends a semicolon-terminated note; for example, a null
            // interface and a null helper yield "CDS interface is null;template helper is null;".
            // An empty result becomes null, meaning no errors.
            String theErrors = "";

            if(ClinicalDataServiceInterface == null) {
                theErrors += "CDS interface is null;";
            }

            if(TemplateHelper == null) {
                theErrors += "template helper is null;";
            }

            if(ErrorMessage == null) {
                theErrors += "error message template is null;";
            }

            if(theErrors.Length < 1) {
                theErrors = null;
            }

            return theErrors;
        }

        protected virtual String getErrorMessage(String vhimData, Exception ex)
        {
            // Without a helper and a template there is nothing to format with, so the text passed
            // in is returned as is. This keeps the setup-error path working even when those are
            // the missing pieces.
            if(TemplateHelper == null || ErrorMessage == null) {
                return vhimData;
            }

            String msg = null;
            if(ex == null) {
                msg = "";
            } else {
                msg = ex.Message;
            }

            // The template is filled with the data or error text and with the exception message,
            // which is empty when there is no exception.
            return TemplateHelper.getString(ErrorMessage, vhimData, msg);
        }

        protected virtual String getRequestString(String tempId, String filter, String filterId, String reqId)
        {
            // Builds a one-line description for logs, e.g. "templateId:T, filterData:F,
            // filterId:I, requestId:R".
            StringBuilder buf = new StringBuilder();
            buf.Append("templateId:");
            buf.Append(tempId);
            buf.Append(", filterData:");
            buf.Append(filter);
            buf.Append(", filterId:");
            buf.Append(filterId);
            buf.Append(", requestId:");
            buf.Append(reqId);
            return buf.ToString();
        }

        protected virtual String processVhimBl(String vhimData)
        {
            bool debugging = logger.IsDebugEnabled;

            // Null or empty data skips the evaluator entirely.
            if(Evaluator == null || vhimData == null || vhimData.Length < 1) {
                return vhimData;
            }

            try {
                return Evaluator.applyBusinessLogic(vhimData);
            } catch(Exception ex) {
                String msg = "applying business logic to VHIM data failed";
                // The VHIM payload is written to the log only when debug is enabled, keeping it
                // out of plain error-level entries.
                if(debugging) {
                    logger.Error(msg + " for:" + vhimData, ex);
                } else {
                    logger.Error(msg, ex);
                }

                // get out of BL failed error strings
                if(IgnoreEvaluatorErrors) {
                    return vhimData;
                } else {
                    return getErrorMessage(vhimData, ex);
                }
            }
        }

        /**
		* This reads the CDS II data and then applies business logic and error
		* handling before returning it.
		*/

        public virtual String readClinicalData(String templateId, String filterData, String filterId, String requestId)
        {

            // return an error message on invalid setup
            String theErrors = getAssertErrors();
            // Setup errors are checked first because the steps below dereference the CDS
            // interface.
            if(theErrors != null) {
                String assertError = theErrors + "\n" +
                    getRequestString(templateId, filterData, filterId, requestId);
                logger.Error(assertError);
                // The error list itself is passed as the data text; if the helper or the template
                // is what is missing, that list comes back unformatted.
                return getErrorMessage(theErrors, null);
            }

            bool debugging = logger.IsDebugEnabled;

            // make sure we can make the call first
            if(!ClinicalDataServiceInterface.isAlive()) {
                // A dead service is reported before any read is attempted, so no read request is
                // sent.
                String msg = "CDS II service is 'not alive'";
                String error = msg + "\n" +
                    getRequestString(templateId, filterData, filterId, requestId);
                logger.Error(error);
                return getErrorMessage(msg, null);
            }

            if(debugging) {
                logger.Debug("calling CDS II service with " +
                    getRequestString(templateId, filterData, filterId, requestId));
            }

            // make the CDS call with error handling
            String result = null;
            try {
                // Any exception from the read is caught, logged with the request details and
                // converted into an error string.
                result = ClinicalDataServiceInterface.readClinicalData(
                    templateId, filterData, filterId, requestId);
            } catch(Exception ex) {
                String msg = "CDS II service returned an error";
                StringBuilder error = new StringBuilder();
                error.Append(msg);
                error.Append('\n');
                error.Append(getRequestString(templateId, filterData, filterId, requestId));
                logger.Error(error.ToString(), ex);
                return getErrorMessage(msg, ex);
            }

            if(debugging) {
                logger.Debug("CDS II service with requestId=" + requestId
                    + " ended.  Return value was:" + result);
            }

            // if a BL evaluator is specified then plug it in.
            // else just return the result
            if(Evaluator != null) {
                if(debugging) {
                    logger.Debug("calling apply BL for requestId=" + requestId);
                }

                // If the evaluator throws, processVhimBl replaces the result with an error
                // message, or leaves it unchanged when IgnoreEvaluatorErrors is set.
                result = processVhimBl(result);
                if(debugging) {
                    logger.Debug("BL applied for requestId=" + requestId + " and result was:" + result);
                }

                return result;

            } else {
                if(debugging) {
                    logger.Debug("no BL applied for requestId=" + requestId);
                }
                return result;
            }
        }

        #region Unmanaged properties
        public virtual ClinicalDataServiceInterface ClinicalDataServiceInterface
        {
            get
            {
                return _cdsInterface;
            }
            set
            {
                _cdsInterface = value;
            }
        }
        /// <summary>
        /// Template for error strings, formatted by TemplateHelper with the error text and the
        /// exception message; getAssertErrors treats it as required.
        /// </summary>
        public virtual String ErrorMessage
        {
            get
            {
                return _errorMsg;
            }
            set
            {
                _errorMsg = value;
            }
        }
        public virtual IEvaluator Evaluator
        {
            get
            {
                return _vhimBL;
            }
            set
            {
                _vhimBL = value;
            }
        }
        public virtual bool IgnoreEvaluatorErrors
        {
            get
            {
                return _ignoreVhimBlErrors;
            }
            set
            {
                _ignoreVhimBlErrors = value;
            }
        }
        public virtual ISimpleTemplateHelper TemplateHelper
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
            }
        }
        #endregion
    }
}
