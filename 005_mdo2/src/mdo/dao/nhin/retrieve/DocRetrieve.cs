/*
 * Fetches the text of one document from a SOAP document-retrieve endpoint. GetReportText validates
 * the request, splits its detail id into community, repository and document ids with the regex
 * from Params, builds a request holding an assertion and one document request, calls the inherited
 * SOAP method, logs any registry errors, and decodes the single returned document with
 * Params.ResultEncoding. Params and CommonStringsBuilder must both be set before GetReportText is
 * called, because id parsing, decoding, the purpose code, the user's name and the home community
 * all read them. Timing through StopWatch happens only when debug logging is on.
 */
namespace veldania.med.mdo.dao.nhin.retrieve {
    using System;
    using System.Net;
    using System.Text;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Diagnostics;
    using System.Text.RegularExpressions;

    using veldania.med.garrolor.security;
    using veldania.med.garrolor.util.metrics;
    using veldania.med.mdo.dao.nhin.common;

    /// <summary>
    /// Inherits the SOAP proxy, so RespondingGateway_CrossGatewayRetrieve and Url come from the
    /// base class, and this class only assembles requests and interprets responses.
    /// </summary>
    public class DocRetrieve : EntityDocRetrieve, IReportTextDao, ISourceAware {

        /// <summary>
        /// Passed to getHomeCommunity for the assertion's top-level homeCommunity, while
        /// _isSiteInfoIncludedInUserInfo controls the community placed in userInfo.org.
        /// </summary>
        protected bool _isSiteInfoIncludedInMainRequest = false;
        /// <remarks>
        /// This really should be true in production
        /// </remarks>
        protected bool _isSiteInfoIncludedInUserInfo = true; 
        
        /// <summary>
        /// Its debug level decides whether a StopWatch is created, whether parsed ids are logged
        /// and whether web responses are wrapped.
        /// </summary>
        protected log4net.ILog _logger;
        
        /// <summary>
        /// Supplies ReportIdRegex and ResultEncoding and is passed on to CommonStringsBuilder; if
        /// it is left null, GetReportText fails with a NullReferenceException inside getReportIds.
        /// </summary>
        protected IDocRetrieveParams _params;

        /// <summary>
        /// Null by default; the assertion is built through this object, so a missing builder ends
        /// in a NullReferenceException inside getAssertion.
        /// </summary>
        protected ICommonStringsBuilder _commonStringsBuilder = null;

        protected veldania.med.garrolor.util.IFormat _nameFormat =
                new veldania.med.mdo.parsing.format.DefaultPersonNameFormat();

        /// <summary>
        /// This should really be true in production
        /// </summary>
        public virtual bool IsSiteInfoIncludedInMainRequest {
            get { return _isSiteInfoIncludedInMainRequest; }
            set { _isSiteInfoIncludedInMainRequest = value; }
        }

        /// <summary>
        /// This should really be true in production to meet the requirements.
        /// </summary>
        public virtual bool IsSiteInfoIncludedInUserInfo {
            get { return _isSiteInfoIncludedInUserInfo; }
            set { _isSiteInfoIncludedInUserInfo = value; }
        }

        /// <summary>
        /// How will this format the user, including name, community id, and site id?
        /// </summary>
        public virtual veldania.med.mdo.dao.nhin.common.ICommonStringsBuilder CommonStringsBuilder {
            get { return _commonStringsBuilder; }
            set { _commonStringsBuilder = value; }
        }

        /// <summary>
        /// Since this class communicates straight to SOAP, there is no way
        /// to pass a name format in. So once we build that, then the SOAP
        /// generated code can be replaced. A long ways off.
        /// </summary>
        public veldania.med.garrolor.util.IFormat NameFormat {
            get { return _nameFormat; }
            set { _nameFormat = value; }
        }

        /// <summary>
        /// The logger is keyed to the runtime type, so a subclass logs under its own name.
        /// </summary>
        public DocRetrieve() {
            _logger = log4net.LogManager.GetLogger(this.GetType());
        }

        /// <summary>
        /// Converts from the IDocRetrieve API to the NHinC API.
        /// </summary>
        /// <remarks>
        /// A typical id string is "&lt;ns2:communityId>eHealth Exchange extLocalHomeCommunityId3</ns2:communityId>
        /// &lt;ns2:repositoryId>SampleRepository</ns2:repositoryId>
        /// &lt;ns2:docId>urn:oid:1.3.6.1.4.1.19376.1.2.3.333.222.20130726173816478.3</ns2:docId>"
        /// </remarks>
        public virtual string GetReportText(IReportRequest request) {
            // Runs before any parsing, so a missing field surfaces as an ArgumentException naming
            // that field rather than a NullReferenceException deeper in the request building.
            AssertValidRequest(request);

            StopWatch stopWatch = null;
            try {

                // A detail id that does not fit the pattern throws here, before any StopWatch
                // exists, so the catch block only rethrows.
                string[] ids = getReportIds(request.DetailId);
                
                // The StopWatch exists only at debug level, which is why every later use of it
                // checks for null.
                if (_logger.IsDebugEnabled) {
                    stopWatch = new StopWatch("GetReportText for " + request);
                    stopWatch.start("getData with " + getReportIdString(ids));
                }

                RespondingGateway_CrossGatewayRetrieveRequestType soapRequest =
                        getRequest(request, ids[0], ids[1], ids[2]);

                RetrieveDocumentSetResponseType response =
                    RespondingGateway_CrossGatewayRetrieve(soapRequest);

                if (stopWatch != null)
                    stopWatch.stop();

                // Registry errors are logged but not thrown; if exactly one document also came
                // back, its text is still returned. For example, two RegistryError entries
                // alongside one DocumentResponse produce two error lines that each say "(1 docs)".
                if (response != null &&
                        response.RegistryResponse != null &&
                        response.RegistryResponse.RegistryErrorList != null &&
                        response.RegistryResponse.RegistryErrorList.RegistryError != null &&
                        response.RegistryResponse.RegistryErrorList.RegistryError.Length > 0) {
                    
                    String reportId = getReportIdString(ids);
                    int count = 0;
                    if (response.DocumentResponse != null) {
                        count = response.DocumentResponse.Length;
                    }
                    
                    foreach (RegistryError error
                            in response.RegistryResponse.RegistryErrorList.RegistryError) {
                        _logger.Error(string.Format(
                                "docRetrieve error for {0} ({1} docs):context={2} code={3} location={4} " +
                                "severity={5} value={6}",
                                reportId,
                                count,
                                error.codeContext,
                                error.errorCode,
                                error.location,
                                error.severity,
                                error.Value));
                    }
                }

                // A null response or a missing DocumentResponse array is an ArgumentException; the
                // timer records a "no document" segment first.
                if (response == null ||
                        response.DocumentResponse == null) {
                    if (stopWatch != null) {
                        stopWatch.start("no document");
                        stopWatch.stop();
                    }
                    throw new ArgumentException(
                            "no document text returned from request " + request);
                }

                // Exactly one document is accepted, matching the single DocumentRequest sent; an
                // empty array also fails here, and two documents give "unexpected number of
                // documents returned:2".
                if (response.DocumentResponse.Length != 1) {
                    if (stopWatch != null) {
                        stopWatch.start("wrong doc count:" + response.DocumentResponse.Length);
                        stopWatch.stop();
                    }
                    throw new ArgumentException(
                            "unexpected number of documents returned:" + response.DocumentResponse.Length);
                }

                if (stopWatch != null) {
                    stopWatch.start("decode");
                }
                // The bytes are decoded with the configured encoding, so a document in another
                // character set decodes wrongly unless ResultEncoding is set to match it.
                string contents = _params.ResultEncoding.GetString(response.DocumentResponse[0].Document);

                if (stopWatch != null) {
                    stopWatch.stop();
                    _logger.Debug("for " + request + "\ngot\n" + contents);
                }
                
                return contents;
            }
            catch {
                if (stopWatch != null) {
                    if (stopWatch.isRunning()) {
                        stopWatch.stop();
                    }
                    stopWatch.start("error"); 
                    stopWatch.stop();
                }
                throw;
            }
            finally {
                // Runs on success and failure alike, so the timing summary is logged once for
                // every debug-level call.
                if (stopWatch != null) {
                    if (stopWatch.isRunning()) {
                        stopWatch.stop();
                    }
                    _logger.Debug(stopWatch);
                }
            }
        }

        /// <summary>
        /// Asserts that the parameter has everything it needs to perform the operations needed.
        /// </summary>
        protected virtual void AssertValidRequest(IReportRequest req) {

            // Checks run in order and the first null found wins; each field checked is read later:
            // DetailId by getReportIds, FullIcn by getPatientId, PrimaryName as part of the user,
            // and Site.Id and PrimarySiteId by getUser.
            if (req == null) {
                throw new ArgumentException("reportRequest was null");
            }
            if (req.DetailId == null) {
                throw new ArgumentException("detailId was null");
            }

            if (req.Patient == null) {
                throw new ArgumentException("patient was null");
            }
            if (req.Patient.FullIcn == null) {
                throw new ArgumentException("patient.fullIcn was null");
            }

            if (req.User == null) {
                throw new ArgumentException("user was null");
            }
            if (req.User.PrimaryName == null) {
                throw new ArgumentException("user.primaryName was null");
            }
            if (req.User.Site == null) {
                throw new ArgumentException("user.site was null");
            }
            if (req.User.Site.Id == null) {
                throw new ArgumentException("user.site.id was null");
            }
            if (req.User.PrimarySiteId == null) {
                throw new ArgumentException("user.primarySiteId was null");
            }
        }

        /// <summary>
        /// Joins the ids with commas for log messages; null or empty input gives "". For example
        /// {"C1","R1","D1"} gives "C1,R1,D1".
        /// </summary>
        protected virtual string getReportIdString(string[] strings) {
            if (strings == null || strings.Length < 1) {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            foreach (String str in strings) {
                if (builder.Length > 0) {
                    builder.Append(',');
                }
                builder.Append(str);
            }
            return builder.ToString();
        }
        /// <summary>
        /// Capture groups 1 to 3 are taken in the order community, repository, document, so a
        /// replacement regex must keep that order. With the default pattern,
        /// "&lt;communityId&gt;C1&lt;/communityId&gt;&lt;repositoryId&gt;R1&lt;/repositoryId&gt;&lt;docId&gt;D1&lt;/docId&gt;"
        /// yields {"C1","R1","D1"}.
        /// </summary>
        protected virtual string[] getReportIds(string reportId) {
            bool isDebug = _logger.IsDebugEnabled;
            Match m = _params.ReportIdRegex.Match(reportId);
            if (isDebug) {
                _logger.Debug(m.Groups);
            }
            GroupCollection groups = m.Groups;
            // Four groups means the whole match plus the three captures indexed below.
            if (groups.Count < 4) {
                throw new ArgumentException(
                        "the report ID does not match expected pattern:" + reportId);
            }
            string[] ids = new string[] {
                groups[1].Value, // community id
                groups[2].Value, // repository id
                groups[3].Value, // doc id
            };
            if (isDebug) {
                _logger.Debug(ids);
            }
            return ids;
        }

        /// <summary>
        /// Pairs the assertion built from the caller's request with a one-element document request.
        /// </summary>
        protected virtual RespondingGateway_CrossGatewayRetrieveRequestType getRequest(
                IReportRequest reportRequest, string communityId, string repositoryId, string docId) {
            RespondingGateway_CrossGatewayRetrieveRequestType request =
                    new RespondingGateway_CrossGatewayRetrieveRequestType();
            request.assertion = getAssertion(reportRequest);
            request.RetrieveDocumentSetRequest = getSetRequest(communityId, repositoryId, docId);
            return request;
        }

        /// <summary>
        /// Always builds exactly one DocumentRequest, which is why GetReportText rejects any other
        /// number of returned documents.
        /// </summary>
        protected virtual RetrieveDocumentSetRequestTypeDocumentRequest[] getSetRequest(
                string communityId, string repositoryId, string docId) {
            RetrieveDocumentSetRequestTypeDocumentRequest documentRequest =
                    new RetrieveDocumentSetRequestTypeDocumentRequest();
            documentRequest.DocumentUniqueId = docId;
            documentRequest.HomeCommunityId = communityId;
            documentRequest.RepositoryUniqueId = repositoryId;
            return new RetrieveDocumentSetRequestTypeDocumentRequest[] {
                documentRequest
            };
        }

        /// <summary>
        /// Address, name and phone objects are created fresh for each field, so no instance is
        /// shared between the requester and the two witnesses; signature and authorization flags
        /// are fixed values.
        /// </summary>
        protected virtual AssertionType getAssertion(IReportRequest reportRequest) {
            AssertionType assertType = new AssertionType();
            assertType.address = getAddress();
            assertType.authorized = true;
            assertType.dateOfBirth = "?";
            assertType.explanationNonClaimantSignature = "?";
            assertType.haveSecondWitnessSignature = false;
            assertType.haveSignature = true;
            assertType.haveWitnessSignature = true;
            assertType.homeCommunity = getHomeCommunity(reportRequest, IsSiteInfoIncludedInMainRequest);
            assertType.personName = getPersonName();
            assertType.phoneNumber = getPhoneNumber();
            // getPurposeCode uppercases this string, so a null purpose from the builder throws a
            // NullReferenceException.
            string purpose = CommonStringsBuilder.GetPurposeOfUseString(reportRequest);
            assertType.purposeOfDisclosureCoded = getPurposeCode(purpose);
            assertType.secondWitnessAddress = getAddress();
            assertType.secondWitnessName = getPersonName();
            assertType.secondWitnessPhone = getPhoneNumber();
            assertType.SSN = "?";
            assertType.uniquePatientId = getPatientId(reportRequest);
            assertType.userInfo = getUser(reportRequest, IsSiteInfoIncludedInUserInfo);
            assertType.witnessAddress = getAddress();
            assertType.witnessName = getPersonName();
            assertType.witnessPhone = getPhoneNumber();
            return assertType;
        }

        /// <summary>
        /// The code is the uppercased display name under a fixed code system; for example
        /// "Treatment" gives code "TREATMENT" with displayName "Treatment". ToUpper follows the
        /// current culture.
        /// </summary>
        protected virtual CeType getPurposeCode(string displayName) {
            return getCode(displayName.ToUpper(),
                "2.16.840.1.113883.3.18.7.1",  // from nhin specs
                "nhin-purpose", displayName);
        }

        /// <summary>
        /// Translation is set to an empty array rather than left null.
        /// </summary>
        protected virtual CeType getCode(string codeName, string codeSystem,
                string codeSystemName, string displayName) {
            CeType code = new CeType();
            code.code = codeName;
            code.codeSystem = codeSystem;
            code.codeSystemName = codeSystemName;
            code.displayName = displayName;
            code.translation = new CeType[0];
            return code;
        }

        /// <summary>
        /// Family, given and middle names all come from CommonStringsBuilder; only the name type is
        /// the blank "?" code.
        /// </summary>
        protected virtual PersonNameType getUserPersonName(IReportRequest reportRequest) {
            PersonNameType name = new PersonNameType();
            name.familyName = CommonStringsBuilder.GetUserFamilyName(reportRequest);
            name.givenName = CommonStringsBuilder.GetUserGivenName(reportRequest);
            name.nameType = getBlankCode();
            name.secondNameOrInitials = CommonStringsBuilder.GetUserMiddleNames(reportRequest);
            return name;
        }

        /// <summary>
        /// userName joins the site id and the primary site's Id with a colon, for example "500" and
        /// "123" give "500:123"; a null PrimarySiteId.Id is concatenated as empty, giving "500:".
        /// </summary>
        protected virtual UserType getUser(IReportRequest request, bool includeSiteId) {
            UserType user = new UserType();
            user.org = getHomeCommunity(request, includeSiteId);
            user.personName = getUserPersonName(request);
            user.roleCoded = getRoleCode();
            user.userName = request.User.Site.Id + ":" + request.User.PrimarySiteId.Id;
            return user;
        }

        /// <summary>
        /// Fixed role code in the SNOMED CT system, sent for every user.
        /// </summary>
        protected virtual CeType getRoleCode() {
            return getCode("112247003", "2.16.840.1.113883.6.96", "SNOMED_CT", "Medical Doctor");
        }

        /// <summary>
        /// A one-element array holding the patient's full ICN, which AssertValidRequest has already
        /// checked for null.
        /// </summary>
        protected virtual string[] getPatientId(IReportRequest req) {
            return new string[] { req.Patient.FullIcn };
        }

        /// <summary>
        /// Every text field is "?" and translation is empty; reused as nameType, phoneNumberType
        /// and addressType.
        /// </summary>
        protected virtual CeType getBlankCode() {
            CeType ce = new CeType();
            ce.code = "?";
            ce.codeSystem = "?";
            ce.codeSystemName = "?";
            ce.codeSystemVersion = "?";
            ce.displayName = "?";
            ce.originalText = "?";
            ce.translation = new CeType[0];
            return ce;
        }

        protected virtual PhoneType getPhoneNumber() {
            PhoneType phone = new PhoneType();
            phone.areaCode = "?";
            phone.countryCode = "?";
            phone.extension = "?";
            phone.localNumber = "?";
            phone.phoneNumberType = getBlankCode();
            return phone;
        }

        protected virtual PersonNameType getPersonName() {
            PersonNameType name = new PersonNameType();
            name.familyName = "?";
            name.givenName = "?";
            name.nameType = getBlankCode();
            name.secondNameOrInitials = "?";
            return name;
        }

        /// <summary>
        /// Id and name both come from CommonStringsBuilder, which receives Params and the site-info
        /// flag, so the same request can yield different communities for the main request and for
        /// userInfo.
        /// </summary>
        protected virtual HomeCommunityType getHomeCommunity(
                IReportRequest rptRequest, bool includeSiteInfo) {
            HomeCommunityType homeComm = new HomeCommunityType();
            homeComm.description = "?";
            homeComm.homeCommunityId = CommonStringsBuilder.GetHomeCommunityId(
                Params, rptRequest, includeSiteInfo);
            homeComm.name = CommonStringsBuilder.GetHomeCommunityName(
                Params, rptRequest, includeSiteInfo);
            return homeComm;
        }

        protected virtual byte[] getClaimFormRaw() {
            return new byte[0];
        }

        protected virtual AddressType getAddress() {
            AddressType addr = new AddressType();
            addr.addressType = getBlankCode();
            addr.city = "?";
            addr.country = "?";
            addr.state = "?";
            addr.streetAddress = "?";
            addr.zipCode = "?";
            return addr;
        }

        /// <summary>
        /// Maps to the inherited Url, so setting Source changes the endpoint that the SOAP call
        /// goes to.
        /// </summary>
        public virtual string Source {
            get { return this.Url; }
            set { this.Url = value; }
        }

        public IDocRetrieveParams Params {
            get { return _params; }
            set { _params = value; }
        }

        /// <summary>
        /// At debug level the response is wrapped in ExposedWebResponse with the logger; otherwise
        /// the base response is returned as it is.
        /// </summary>
        protected override WebResponse GetWebResponse(WebRequest request) {
            WebResponse response = base.GetWebResponse(request);

            // seems to only be interesting at debug
            if (_logger.IsDebugEnabled) {
                return new ExposedWebResponse(response, _logger);
            }
            else {
                return response;
            }
        }
    }
}
