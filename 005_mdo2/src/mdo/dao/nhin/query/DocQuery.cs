/*
 * Queries a cross-gateway document registry for one patient's documents and turns the response
 * into a list of DocQueryReport entries. getNwhinReports first checks the request and looks up the
 * IDocQueryParams for its report type in ReportQueryParamsMap. It then builds a
 * RespondingGateway_CrossGatewayQueryRequestType through the getRequest chain (ad hoc query slots,
 * an assertion with home community and user, and an empty target-community list) and sends it with
 * RespondingGateway_CrossGatewayQuery. The reply is mapped back through the slot, identifier and
 * classification readers. CommonStringsBuilder and ReportQueryParamsMap have to be set before a
 * query, and every builder and reader is virtual so a subclass can replace one piece.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using veldania.med;
using veldania.med.garrolor.security;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.garrolor.util.metrics;
using veldania.med.mdo.dao.nhin.common;
using veldania.med.mdo.dates;
using veldania.med.garrolor.text;
using veldania.med.mdo.parsing.format;
using log4net;

namespace veldania.med.mdo.dao.nhin.query
{
    /// <summary>
    /// Reports are fetched over the base class's Url, which the ISourceAware Source property
    /// exposes, so one instance talks to one gateway address at a time.
    /// </summary>
    public class DocQuery : EntityDocQuery, IReportListDao, ISourceAware
    {
        protected const string OID_PREFIX = "urn:oid:";

        /// <summary>
        /// Passed as displaySiteInfo to CommonStringsBuilder for the assertion's homeCommunity; by
        /// default the main request goes without site information.
        /// </summary>
        protected bool _siteInfoIncludedInMainRequest = false;

        /// <summary>
        /// Passed as displaySiteInfo for userInfo.org; by default site information is included
        /// there, unlike in the main request.
        /// </summary>
        protected bool _siteInfoIncludedInUserInfo = true;

        /// <summary>
        /// Must be set before getNwhinReports: getAssertion, getUserPersonName and getHomeCommunity
        /// dereference it with no null check.
        /// </summary>
        protected ICommonStringsBuilder _commonStringsBuilder;

        /// <summary>
        /// Maps a report type to its IDocQueryParams. A report type with no entry gives a null
        /// result and no query; a null map throws inside the try block and comes back as a single
        /// error entry.
        /// </summary>
        protected IDictionary _reportQueryParamsMap;

        protected ILog logger;

        public DocQuery()
        {
            // The logger is keyed on the runtime type, so subclasses log under their own name.
            logger = LogManager.GetLogger(GetType());
        }

        public virtual bool IsSiteInfoIncludedInMainRequest
        {
            get { return _siteInfoIncludedInMainRequest; }
            set { _siteInfoIncludedInMainRequest = value; }
        }

        public virtual bool IsSiteInfoIncludedInUserInfo
        {
            get { return _siteInfoIncludedInUserInfo; }
            set { _siteInfoIncludedInUserInfo = value; }
        }

        public virtual ICommonStringsBuilder CommonStringsBuilder
        {
            get { return _commonStringsBuilder; }
            set { _commonStringsBuilder = value; }
        }

        protected IFormat _nameFormat = new DefaultPersonNameFormat();
        public IFormat NameFormat
        {
            get { return _nameFormat; }
            set { _nameFormat = value; }
        }
        
        #region ISourceAware Members

        /// <summary>
        /// Reading or setting Source reads or sets the base Url, so setting it changes where the
        /// next query is sent.
        /// </summary>
        public virtual string Source
        {
            get
            {
                return base.Url;
            }
            set
            {
                base.Url = value;
            }
        }
        
        #endregion

        public virtual IDictionary ReportQueryParamsMap
        {
            get { return _reportQueryParamsMap; }
            set { _reportQueryParamsMap = value; }
        }

		/// <summary>
		/// Only when debug logging is on is the response wrapped, together with the logger, in
		/// ExposedWebResponse; otherwise it is returned untouched.
		/// </summary>
		protected override WebResponse GetWebResponse( WebRequest request )
		{
			WebResponse webResponse = base.GetWebResponse(request);
			if( logger.IsDebugEnabled)
			{
				return new ExposedWebResponse( webResponse, logger );
			}
			else
			{
				return webResponse;
			}
		}

        #region IReportListDao Members

        #region getNwhinReports

        /// <summary>
        /// Returns null for an unmapped report type or a reply with neither errors nor objects.
        /// Otherwise registry errors come first as error entries, followed by one report per
        /// returned object. Argument checks run before the try, so their exceptions reach the
        /// caller; any later exception becomes a one-item list holding an error report.
        /// </summary>
        public virtual IList getNwhinReports(IReportRequest reportRequest)
        {
            AssertParametersOkay(reportRequest);

            // The StopWatch exists only under debug logging, and every use of it below is guarded
            // by a null check.
            StopWatch sw = null;
            if (logger.IsDebugEnabled)
            {
                sw = new StopWatch("getNwhinReports");
            }

            try
            {
                if (sw != null)
                {
                    sw.start("get gateway data for " + reportRequest);
                }
                IDocQueryParams _params = null;
                if (ReportQueryParamsMap.Contains(reportRequest.ReportType))
                {
                    _params = (IDocQueryParams)ReportQueryParamsMap[reportRequest.ReportType];
                }
                else
                {
                    if (logger.IsWarnEnabled)
                    {
                        logger.Warn(String.Format("report query parameter not found for {0}; query NOT executed and EMPTY results returned",
                            reportRequest.ReportType));
                    }
                    return null;
                }

                AdhocQueryResponse response = RespondingGateway_CrossGatewayQuery(getRequest(reportRequest, _params));

                if (sw != null)
                {
                    sw.stop();
                }

                // By operator precedence this reads "response is null, or (no errors and no
                // objects)". A reply with errors but no objects still goes on and yields a list of
                // error entries only.
                if (response == null || (response.RegistryErrorList == null || response.RegistryErrorList.RegistryError == null || response.RegistryErrorList.RegistryError.Length < 1)
                        && (response.RegistryObjectList == null || response.RegistryObjectList.Length < 1))
                {
                    if (sw != null)
                    {
                        sw.start("no data found");
                        sw.stop();
                        logger.Debug(sw);
                    }
                    return null;
                }
                IList retList = new ArrayList();

                if (response.RegistryErrorList != null && response.RegistryErrorList.RegistryError != null
                    && response.RegistryErrorList.RegistryError.Length > 0)
                {
                    // Each registry error becomes an error entry whose Name holds all five fields
                    // joined into one message, and is also logged at error level.
                    foreach (RegistryError regError in response.RegistryErrorList.RegistryError)
                    {
                        String errorMessage = "Error code: " + regError.errorCode + ", severity: " + regError.severity
                            + ", value: " + regError.Value + ", location: " + regError.location + ", codeContext: " +
                            regError.codeContext;
                        DocQueryReport error = new DocQueryReport();
                        error.IsErrorEntry = true;
                        error.Name = errorMessage;
                        retList.Add(error);
                        logger.Error(errorMessage);
                    }
                }

                if (sw != null)
                {
                    sw.start(String.Format("create MDO objects, count={0}", 
                        GetObjectListLength(response.RegistryObjectList)));
                }
                if (response.RegistryObjectList != null)
                {
                    // Every field is read per object; getReportId throws when the unique ID or
                    // repositoryUniqueId slot is missing, and that throw discards the whole list
                    // in favour of the catch block's single error report.
                    for (int i = 0; i < response.RegistryObjectList.Length; i++)
                    {
                        DocQueryReport report = new DocQueryReport();
                        report.ClassificationNames = GetClassifications(response.RegistryObjectList[i], _params);
                        report.Name = getReportName(response.RegistryObjectList[i], _params);
                        report.Id = getReportId(response.RegistryObjectList[i], _params);
                        report.CreationTimeStamp = getCreationDate(response.RegistryObjectList[i]);
                        report.ServiceStartTimeStamp = getStartDate(response.RegistryObjectList[i]);
                        report.ServiceStopTimeStamp = getEndDate(response.RegistryObjectList[i]);
                        report.AlternateSiteId = getRepositoryId(response.RegistryObjectList[i]);
                        retList.Add(report);
                        if (sw != null)
                        {
                            logger.Debug(report);
                        }
                    }
                }
                return retList;
            }
            catch (Exception e)
            {
                if (sw != null)
                {
                    // A step still running when the exception hit is stopped first, so the
                    // separate "error" step can be recorded.
                    if (sw.isRunning())
                    {
                        sw.stop();
                    }
                    sw.start("error");
                    sw.stop();
                }
                logger.Error(reportRequest + " error getting NwHIN report list", e);
                // The error report carries the exception message in Id, "ERROR" as Name and a
                // fixed creation timestamp.
                DocQueryReport errorReport = new DocQueryReport();
                errorReport.IsErrorEntry = true;
                errorReport.Id = e.Message;
                errorReport.Name = "ERROR";
                errorReport.CreationTimeStamp = new MdoDate("99999999.999999");
                return CollectionUtils.getListOfOneItem(errorReport);
            }
            finally
            {
                // Also runs after each return above, so the timer is stopped and logged on every
                // path.
                if (sw != null)
                {
                    if (sw.isRunning())
                    {
                        sw.stop();
                    }
                    logger.Debug(sw);
                }
            }
        }

        /// <summary>
        /// Checks every object dereferenced later: Patient for FullIcn in getQuerySlots, and
        /// User.Site and User.PrimarySiteId for userName in getUser.
        /// </summary>
        protected virtual void AssertParametersOkay(IReportRequest reportRequest)
        {
            if (reportRequest == null)
            {
                throw new ArgumentNullException("reportRequest cannot be null");
            }
            if (reportRequest.Patient == null)
            {
                throw new ArgumentNullException("patient cannot be null");
            }
            if (reportRequest.User == null)
            {
                throw new ArgumentNullException("user cannot be null");
            }
            if (reportRequest.User.Site == null)
            {
                throw new ArgumentNullException("user.site cannot be null");
            }
            if (reportRequest.User.PrimarySiteId == null)
            {
                throw new ArgumentNullException("user.primarySiteId cannot be null");
            }
            if (reportRequest.User.PrimaryName == null)
            {
                throw new ArgumentNullException("user.primaryName cannot be null");
            }
        }

        protected virtual MdoDate getCreationDate(ExtrinsicObjectType extrinsicObjectType)
        {
            return getDate(extrinsicObjectType, "creationTime");
        }

        protected virtual MdoDate getEndDate(ExtrinsicObjectType extrinsicObjectType)
        {
            return getDate(extrinsicObjectType, "serviceStopTime");
        }

        protected virtual MdoDate getStartDate(ExtrinsicObjectType extrinsicObjectType)
        {
            return getDate(extrinsicObjectType, "serviceStartTime");
        }

        /// <summary>
        /// Takes the first value of the named slot and converts it with MdoDateUtil.toMdoTimestamp;
        /// a missing slot, an empty value list or a null first value gives null. The object's Slot
        /// array must not be null, since getSlotValues loops over it directly.
        /// </summary>
        protected virtual MdoDate getDate(ExtrinsicObjectType extrinsicObjectType, String dateName)
        {
            String[] val = getSlotValues(extrinsicObjectType.Slot, dateName);
            if(val == null || val.Length < 1 || val[0] == null)
            {
                return null;
            }
            return MdoDateUtil.toMdoTimestamp(val[0]);
        }

        /// <summary>
        /// Passes home, the repositoryUniqueId slot value and the document unique ID as arguments
        /// 0, 1 and 2. In the default template those positions are the communityId, repositoryId
        /// and docId elements, in that order.
        /// </summary>
        protected virtual string getReportId(ExtrinsicObjectType exOb, IDocQueryParams _params)
        {
            return _params.ReportIdTemplateHelper.getString(_params.ReportIdTemplate, getRepositoryId(exOb), getCommunityId(exOb), getDocId(exOb));                                  
        }

        /// <summary>
        /// Returns the value of the first external identifier whose name's first localized string
        /// is exactly "XDSDocumentEntry.uniqueId". It throws if there is none, which makes
        /// getNwhinReports return a single error report.
        /// </summary>
        protected virtual string getDocId(ExtrinsicObjectType exOb)
        {
            if(exOb != null && exOb.ExternalIdentifier != null)
            {
                for(int i = 0; i < exOb.ExternalIdentifier.Length; i++)
                {
                    if(exOb.ExternalIdentifier[i].Name != null && exOb.ExternalIdentifier[i].Name.LocalizedString.Length > 0 &&
                        "XDSDocumentEntry.uniqueId".Equals(exOb.ExternalIdentifier[i].Name.LocalizedString[0].value))
                    {
                        return exOb.ExternalIdentifier[i].value;
                    }
                }
            }
            throw new ArgumentException("missing document ID");        
        }

        protected virtual string getRepositoryId(ExtrinsicObjectType exOb)
        {
            return exOb.home;
        }

        /// <summary>
        /// Reads only the first value of the "repositoryUniqueId" slot; a missing slot or an empty
        /// value list throws ArgumentException.
        /// </summary>
        protected virtual string getCommunityId(ExtrinsicObjectType exOb)
        {
            String[] val = getSlotValues(exOb.Slot, "repositoryUniqueId");
            if(val == null || val.Length < 1)
            {
                throw new ArgumentException("repository ID not found");
            }
            return val[0];                            
        }

        /// <summary>
        /// Uses the first localized name only, and returns null rather than an empty string when
        /// that value is empty.
        /// </summary>
        protected virtual string getReportName(ExtrinsicObjectType exOb, IDocQueryParams _params)
        {
            if(exOb.Name != null && exOb.Name.LocalizedString != null && exOb.Name.LocalizedString.Length > 0 &&
                exOb.Name.LocalizedString[0].value != null && exOb.Name.LocalizedString[0].value.Length > 0)
            {
                return exOb.Name.LocalizedString[0].value;
            }
            else
                return null;
        }

        /// <summary>
        /// Collects the name of every classification whose nodeRepresentation equals a configured
        /// class code. For example, with codes A and B and classifications A named "Progress" and
        /// C, the result is ["Progress"]. It returns null when no codes are configured or none
        /// match, and a classification that matches two equal codes is added twice.
        /// </summary>
        protected virtual string[] GetClassifications(ExtrinsicObjectType exOb, IDocQueryParams _params)
        {
            if (_params.DocumentCodes == null)
            {
                return null;
            }

            IList<string> retVal = null;
            if (exOb != null && exOb.Classification != null)
            {
                for (int j = 0; j < exOb.Classification.Length; j++)
                {
                    for (int k = 0; k < _params.DocumentCodes.Length; k++)
                    {
                        if (_params.DocumentCodes[k].DocumentClassificationCode.Equals(exOb.Classification[j].
                            nodeRepresentation) && exOb.Classification[j].Name != null && exOb.Classification[j].Name.
                            LocalizedString != null && exOb.Classification[j].Name.LocalizedString.Length > 0)
                        {
                            if (retVal == null)
                            {
                                retVal = new List<string>();
                            }
                            retVal.Add(exOb.Classification[j].Name.LocalizedString[0].value);
                        }
                    }
                }
            }
            if (retVal == null)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("classification(s) " + getCodeNames(_params.DocumentCodes) + " not found");
                }
                return null;
            }
            return ((List<string>)retVal).ToArray();
        }

        /// <summary>
        /// Joins the codes with ", " for the debug message; null gives "".
        /// </summary>
        protected virtual String getCodeNames( IDocumentCode[] codes )
        {
            if(codes == null)
            {
                return "";
            }
            StringBuilder retVal = new StringBuilder();
            for(int i = 0; i < codes.Length; i++)
            {
                if(i > 0)
                {
                    retVal.Append(", ");
                }
                retVal.Append(codes[i].DocumentClassificationCode);               
            }
            return retVal.ToString();
        }

		#region request construction

        /// <summary>
        /// Assembles the outgoing request from three independently overridable parts: the ad hoc
        /// query, the assertion and the target communities.
        /// </summary>
        protected virtual RespondingGateway_CrossGatewayQueryRequestType getRequest(IReportRequest reportRequest, IDocQueryParams _params)
        {
            RespondingGateway_CrossGatewayQueryRequestType request = new RespondingGateway_CrossGatewayQueryRequestType();
            request.AdhocQueryRequest = getAdhocQueryRequest(reportRequest, _params);
            request.assertion = getAssertion(reportRequest, _params);
            request.NhinTargetCommunities = getTargetCommunities();
            return request;
        }

        /// <summary>
        /// The default is an empty array, so the request names no particular target community.
        /// </summary>
        protected virtual NhinTargetCommunityType[] getTargetCommunities()
        {
            return new NhinTargetCommunityType[0];
        }

        /// <summary>
        /// maxResults "-1" and startIndex "0" repeat the AdhocQueryRequest constructor defaults, so
        /// those attributes keep their default values. Only AdhocQuery carries content that depends
        /// on the request.
        /// </summary>
        protected virtual AdhocQueryRequest getAdhocQueryRequest(IReportRequest reportRequest, IDocQueryParams _params)
        {
            AdhocQueryRequest retVal = new AdhocQueryRequest();
            retVal.comment = "?";
            retVal.federated = false;
            retVal.federation = "?";
            retVal.id = "?"; 
            retVal.maxResults = "-1";
            retVal.RequestSlotList = getEmptySlotArray();
            retVal.ResponseOption = getResponseOption();
            retVal.startIndex = "0";
            retVal.AdhocQuery = getAdhocQuery(reportRequest, _params);
            return retVal;
        }

        /// <summary>
        /// Builds a fresh array holding one slot whose name, type and single value are all "?".
        /// </summary>
        protected virtual SlotType1[] getEmptySlotArray()
        {
            SlotType1 retVal = new SlotType1();
            retVal.name = "?";
            retVal.slotType = "?";
            retVal.ValueList = getEmptyValueList();
            return new SlotType1[] { retVal };
        }              

        /// <summary>
        /// Asks for whole registry objects with composed parts, because the readers above need each
        /// object's Slot, Classification, ExternalIdentifier and Name.
        /// </summary>
        protected virtual ResponseOptionType getResponseOption()
        {
            ResponseOptionType retVal = new ResponseOptionType();
            retVal.returnComposedObjects = true;
            retVal.returnType = ResponseOptionTypeReturnType.RegistryObject;
            return retVal;
        }

        protected virtual ValueListType getEmptyValueList()
        {
            ValueListType retVal = new ValueListType();
            retVal.Value = new String[] { "?" };
            return retVal;
        }

        /// <summary>
        /// Apart from purpose of use, home community and user, the assertion is filled with fixed
        /// values. The two site-info flags differ on purpose: homeCommunity uses
        /// IsSiteInfoIncludedInMainRequest and userInfo uses IsSiteInfoIncludedInUserInfo.
        /// </summary>
        protected virtual AssertionType getAssertion(IReportRequest reportRequest, IDocQueryParams _params)
        {
            AssertionType retVal = new AssertionType();
            retVal.address = getAddress();
            retVal.authorized = true;
            retVal.dateOfBirth = "?";
            retVal.explanationNonClaimantSignature = "?";
            retVal.haveSecondWitnessSignature = true;
            retVal.haveSignature = true;
            retVal.haveWitnessSignature = true;
            retVal.homeCommunity = getHomeCommunity(reportRequest, _params, IsSiteInfoIncludedInMainRequest);
            retVal.personName = getPersonName();
            retVal.phoneNumber = getPhone();
			string purposeDisplayName = this.CommonStringsBuilder.GetPurposeOfUseString(reportRequest);
			retVal.purposeOfDisclosureCoded = getPurposeCode(purposeDisplayName);
            retVal.secondWitnessAddress = getAddress();
            retVal.secondWitnessName = getPersonName();
            retVal.secondWitnessPhone = getPhone();
            retVal.SSN = "?";
            retVal.uniquePatientId = getPatientId();
            retVal.userInfo = getUser(reportRequest, _params, IsSiteInfoIncludedInUserInfo);
            retVal.witnessAddress = getAddress();
            retVal.witnessName = getPersonName();
            retVal.witnessPhone = getPhone();
            return retVal;
        }

        protected virtual CeType getRoleCode()
        {
            return getCode("112247003", "2.16.840.1.113883.6.96", "SNOMED_CT", "Medical Doctor");
        }

        /// <summary>
        /// The code is the upper-cased display name, so "Treatment" gives code "TREATMENT" with
        /// display name "Treatment". A null display name throws from ToUpper.
        /// </summary>
        protected virtual CeType getPurposeCode( string displayName )
		{
			return getCode(displayName.ToUpper(),
                "2.16.840.1.113883.3.18.7.1", "nhin-purpose", displayName);
		}

        /// <summary>
        /// translation is an empty array rather than null.
        /// </summary>
        protected virtual CeType getCode(String codeName, String codeSystem, String codeSystemName, String displayName)
        {
            CeType retVal = new CeType();
            retVal.code = codeName;
            retVal.codeSystem = codeSystem;
            retVal.codeSystemName = codeSystemName;
            retVal.displayName = displayName;
            retVal.translation = new CeType[0];
            return retVal;
        }

        protected virtual AddressType getAddress()
        {
            AddressType retVal = new AddressType();
            retVal.addressType = getBlankCode();
            retVal.city = "?";
            retVal.country = "?";
            retVal.state = "?";
            retVal.streetAddress = "?";
            retVal.zipCode = "?";
            return retVal;
        }

        /// <summary>
        /// Each call builds a new object, so no blank code instance is shared between the fields of
        /// the assertion.
        /// </summary>
        protected virtual CeType getBlankCode()
        {
            CeType retVal = new CeType();
            retVal.code = "?";
            retVal.codeSystem = "?";
            retVal.codeSystemName = "?";
            retVal.codeSystemVersion = "?";
            retVal.displayName = "?";
            retVal.originalText = "?";
            retVal.translation = new CeType[0];
            return retVal;
        }

        protected virtual PhoneType getPhone()
        {
            PhoneType retVal = new PhoneType();
            retVal.areaCode = "?";
            retVal.countryCode = "?";
            retVal.extension = "?";
            retVal.localNumber = "?";
            retVal.phoneNumberType = getBlankCode();
            return retVal;
        }

        protected virtual PersonNameType1 getPersonName()
        {
            PersonNameType1 retVal = new PersonNameType1();
            retVal.familyName = "?";
            retVal.givenName = "?";
            retVal.nameType = getBlankCode();
            retVal.secondNameOrInitials = "?";
            return retVal;
        }

        /// <summary>
        /// Unlike getPersonName, this takes the user's family, given and middle names from
        /// CommonStringsBuilder.
        /// </summary>
        protected virtual PersonNameType1 getUserPersonName( IReportRequest reportRequest  )
        {
            PersonNameType1 retVal = new PersonNameType1();
            retVal.familyName = this.CommonStringsBuilder.GetUserFamilyName(reportRequest);
            retVal.givenName = this.CommonStringsBuilder.GetUserGivenName(reportRequest);
            retVal.nameType = getBlankCode();
            retVal.secondNameOrInitials = this.CommonStringsBuilder.GetUserMiddleNames(reportRequest);
            return retVal;
        }

        /// <summary>
        /// userName joins the two site Ids with a colon; for example, Site.Id "500" and
        /// PrimarySiteId.Id "123" give "500:123".
        /// </summary>
        protected virtual UserType1 getUser(IReportRequest request, IDocQueryParams _params, Boolean includeSiteInfo)
        {
            UserType1 retVal = new UserType1();
            retVal.org = getHomeCommunity(request, _params, includeSiteInfo);
            retVal.personName = getUserPersonName(request);
            retVal.roleCoded = getRoleCode();
            retVal.userName = request.User.Site.Id + ":" + request.User.PrimarySiteId.Id;
            return retVal;
        }

        protected virtual String[] getPatientId()
        {
            return new String[] { "?" };
        }

        /// <summary>
        /// Id and name both come from CommonStringsBuilder with the same displaySiteInfo flag, so
        /// they always agree on whether site information is shown.
        /// </summary>
        protected virtual HomeCommunityType getHomeCommunity(IReportRequest req, IDocQueryParams _params, Boolean displaySiteInfo)
        {
            HomeCommunityType retVal = new HomeCommunityType();
            retVal.description = "?";
            retVal.homeCommunityId = this.CommonStringsBuilder.GetHomeCommunityId(_params, req, displaySiteInfo);
            retVal.name = this.CommonStringsBuilder.GetHomeCommunityName(_params, req, displaySiteInfo);
            return retVal;
        }

        protected virtual byte[] getClaimFormRaw()
        {
            return Encoding.ASCII.GetBytes("cid:205913060258");
        }

        /// <summary>
        /// Only Slot depends on the request and its parameters; every other field holds a fixed
        /// value.
        /// </summary>
        protected virtual AdhocQueryType getAdhocQuery(IReportRequest reportRequest, IDocQueryParams _params)
        {
            AdhocQueryType retVal = new AdhocQueryType();
            retVal.Classification = getClassifications();
            retVal.Description = getString("?");
            retVal.ExternalIdentifier =  getExternalIds();
            retVal.home = "?";
            retVal.id = "?";
            retVal.lid = "?";
            retVal.Name = getString("?");
            retVal.objectType = "?";
            retVal.QueryExpression = getQueryExpression();
            retVal.Slot = getQuerySlots(reportRequest, _params);
            retVal.status = "?";
            retVal.VersionInfo = getVersion();
            return retVal;
        }

        /// <summary>
        /// Not to be confused with GetClassifications, which reads a response; this one builds the
        /// single fixed classification sent in the query.
        /// </summary>
        protected virtual ClassificationType[] getClassifications()
        {
            ClassificationType retVal = new ClassificationType();
            retVal.classificationNode = "?";
            retVal.classificationScheme = "?";
            retVal.classifiedObject = "?";
            retVal.Description = getString("?");
            retVal.home = "?";
            retVal.id = "?";
            retVal.lid = "?";
            retVal.Name = getString("?");
            retVal.nodeRepresentation = "?";
            retVal.objectType = "?";
            retVal.Slot = getEmptySlotArray();
            retVal.status = "?";
            retVal.VersionInfo = getVersion(); 
            return new ClassificationType[] { retVal }; 
        }

        /// <summary>
        /// Wraps the text in one en-US, UTF-8 localized string, the same shape getReportName reads
        /// back from responses.
        /// </summary>
        protected virtual InternationalStringType getString(String aString)
        {
            InternationalStringType retVal = new InternationalStringType();
            LocalizedStringType descStr = new LocalizedStringType();
            descStr.charset = "UTF-8";
            descStr.lang = "en-US";
            descStr.value = aString;
            retVal.LocalizedString = new LocalizedStringType[] { descStr };
            return retVal;
        }

        protected virtual VersionInfoType getVersion()
        {
            VersionInfoType retVal = new VersionInfoType();
            retVal.comment = "?";
            retVal.versionName = "1.1";
            return retVal;
        }

        /// <summary>
        /// Builds one fixed external identifier, with its own fresh classification and slot arrays.
        /// </summary>
        protected virtual ExternalIdentifierType[] getExternalIds()
        {
            ExternalIdentifierType retVal = new ExternalIdentifierType();
            retVal.Classification = getClassifications();
            retVal.Description = getString("?"); ;
            retVal.home = "?";
            retVal.id = "?";
            retVal.identificationScheme = "?";
            retVal.lid = "?";
            retVal.Name = getString("?"); ;
            retVal.objectType = "?";
            retVal.registryObject = "?";
            retVal.Slot = getEmptySlotArray();
            retVal.status = "?";
            retVal.value = "?";
            retVal.VersionInfo = getVersion();
            return new ExternalIdentifierType[] { retVal };
        }

        /// <summary>
        /// With exactly one document code, the code and its scheme go in two separate slots.
        /// Otherwise both go into one compound class-code slot, and an empty code array gives "()".
        /// DocumentCodes must not be null, because its Length is read first. Format codes and
        /// statuses are added only when present.
        /// </summary>
        protected virtual SlotType1[] getQuerySlots(IReportRequest reportRequest, IDocQueryParams _params)
        {   List<SlotType1> retVal = new List<SlotType1>();
            if(_params.DocumentCodes.Length == 1)
            {
                retVal.Add(getSlot("$XDSDocumentEntryClassCode", _params.DocumentCodes[0].DocumentClassificationCode));
                retVal.Add(getSlot("$XDSDocumentEntryClassCodeScheme", _params.DocumentCodes[0].DocumentClassificationCodeScheme));
            }
            else
            {
                retVal.Add(getSlot("$XDSDocumentEntryClassCode", getCompoundDocCodes(_params.DocumentCodes)));
            }
            if(_params.DocumentFormatCodes != null && _params.DocumentFormatCodes.Length > 0)
            {
                retVal.Add(getSlot("$XDSDocumentEntryFormatCode", getStringFromStringList(_params.DocumentFormatCodes)));
            }
            if(_params.DocumentStatuses != null && _params.DocumentStatuses.Length > 0)
            {
                retVal.Add(getSlot("$XDSDocumentEntryStatus", getStringFromStringList(_params.DocumentStatuses)));
            }
            // With the default template, FullIcn "123V456" becomes
            // "123V456^^^&2.16.840.1.113883.4.349&ISO".
            retVal.Add(getSlot("$XDSDocumentEntryPatientId", String.Format(_params.PatientIdRequestTemplate, reportRequest.Patient.FullIcn)));
            if(reportRequest.TimeInterval != null)
            {
                // The MdoDate text is parsed with MdoDate.DATE_TIME_PATTERN and
                // Date2MdoFormatInfo, then rewritten in ServiceDateFormat. Text that does not fit
                // the pattern throws FormatException, which getNwhinReports turns into an error
                // report.
                retVal.Add(getSlot("$XDSDocumentEntryServiceStartTimeFrom", DateTime.ParseExact(reportRequest.TimeInterval.FromDate.ToString(), 
                    MdoDate.DATE_TIME_PATTERN, _params.Date2MdoFormatInfo).ToString(_params.ServiceDateFormat)));
                retVal.Add(getSlot("$XDSDocumentEntryServiceStopTimeTo", DateTime.ParseExact(reportRequest.TimeInterval.ToDate.ToString(), 
                    MdoDate.DATE_TIME_PATTERN, _params.Date2MdoFormatInfo).ToString(_params.ServiceDateFormat)));
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// ["a","b"] becomes "('a','b')"; values go in as they are and an empty array gives "()".
        /// </summary>
        protected String getStringFromStringList(String[] list)
        {
            StringBuilder retVal  = new StringBuilder();
            retVal.Append('(');
            for(int i = 0; i < list.Length; i++)
            {
                if(i > 0)
                {
                    retVal.Append(',');
                }
                retVal.Append('\'');
                retVal.Append(list[i]);
                retVal.Append('\'');
            }
            retVal.Append(')');
            return retVal.ToString();
        }

        /// <summary>
        /// Code X with scheme S and code Y with scheme T become "('X^^S','Y^^T')".
        /// </summary>
        protected String getCompoundDocCodes(IDocumentCode[] documentCode)
        {
            StringBuilder retVal  = new StringBuilder();
            retVal.Append('(');
            for(int i = 0; i < documentCode.Length; i++)
            {
                if(i > 0)
                {
                    retVal.Append(',');
                }
                retVal.Append('\'');
                retVal.Append(documentCode[i].DocumentClassificationCode);
                retVal.Append("^^");
                retVal.Append(documentCode[i].DocumentClassificationCodeScheme);
                retVal.Append('\'');
            }
            retVal.Append(')');
            return retVal.ToString();
        }

        protected virtual QueryExpressionType getQueryExpression()
        {
            QueryExpressionType retVal = new QueryExpressionType();
            retVal.queryLanguage = "?";
            return retVal;
        }

        /// <summary>
        /// Each slot carries exactly one value, so multi-valued criteria are packed into one string
        /// by the list helpers above.
        /// </summary>
        protected virtual SlotType1 getSlot(String name, String value)
        {
            SlotType1 retVal = new SlotType1();
            retVal.name = name;
            ValueListType val = new ValueListType();
            val.Value = new String[] { value };
            retVal.slotType = "?";
            retVal.ValueList = val;
            return retVal;
        }		

		#endregion request construction

        /// <summary>
        /// Matching is exact and case-sensitive, and the first slot with that name wins. No match
        /// gives null, and a null slots array throws.
        /// </summary>
        protected virtual String[] getSlotValues(SlotType1[] slots, String name)
        {
            for(int i = 0; i < slots.Length; i++)
            {
                if(name.Equals(slots[i].name))
                {
                    return slots[i].ValueList.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Used only for the count in the timing label; null counts as 0.
        /// </summary>
        protected virtual int GetObjectListLength(ExtrinsicObjectType[] exObsAry)
        {
            if(exObsAry != null)
            {
                return exObsAry.Length;
            }
            return 0;
        }

        #endregion

        #endregion
    }
}
