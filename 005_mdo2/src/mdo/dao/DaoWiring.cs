using System;
using System.Collections;
using System.Text;
using System.Xml.Xsl;
using Antlr.StringTemplate;
using Spring.Context;
using Spring.Http;
using Spring.Rest.Client;
using veldania.med.cds.client;
using veldania.med.garrolor.format;
using veldania.med.garrolor.templates;
using veldania.med.garrolor.text;
using veldania.med.garrolor.util;
using veldania.med.garrolor.xml;
using veldania.med.mdo.dao.cds;
using veldania.med.mdo.dao.cds.vhim21;
using veldania.med.mdo.dao.das;
using veldania.med.mdo.dao.nhin;
using veldania.med.mdo.dao.nhin.query;
using veldania.med.mdo.dao.nhin.retrieve;
using veldania.med.mdo.dao.vista;
using veldania.med.mdo.dao.vista.fhie;
using veldania.med.mdo.parsing;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.parsing.transform;
using veldania.med.mdo.site;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// The program's wiring, in place of its Spring configuration: which class, with which settings, stands behind
	/// each name DefaultDaoFactory asks the application context for. Every DAO is made new on each request.
	/// </summary>
	public class DaoWiring
	{
		/// <summary>The home community this organization's NHIN requests name.</summary>
		public const string NHIN_COMMUNITY = "2.16.840.1.113883.4.349";

		/// <param name="siteTableDao">the site table of the DAOs</param>
		/// <param name="securityPhrase">the phrase a visitor's sign-on at a VistA site carries</param>
		public static StaticApplicationContext create(ISiteTableDao siteTableDao, string securityPhrase)
		{
			StaticApplicationContext context = new StaticApplicationContext();
			// One instance serves as both the national id validator and the format, for every
			// context and every connection.
			USNationalIdFormat nationalIds = new USNationalIdFormat();
			VistaDaoContext vista = new VistaDaoContext();
			setup(vista, siteTableDao, nationalIds);
			// The VistA context gets only the other-medication parser; the FHIE context gets the
			// full set.
			vista.ParserMap = new Hashtable();
			vista.ParserMap.Add("vista.otherMedication", otherMedicationParser());
			VistaDaoContext fhie = new VistaDaoContext("FHIE");
			setup(fhie, siteTableDao, nationalIds);
			fhie.ParserMap = fhieParsers();
			// One assembler is shared by every VistA DAO, so the test site ids are read once, when
			// create runs.
			context.RegisterObject("treatingListAssembler", testSitesIgnored(siteTableDao));
			context.RegisterPrototype("protocol_VISTA", delegate {
				VistaDataSourceDAO dao = new VistaDataSourceDAO();
				dao.DaoContext = vista;
				// Each DAO gets its own connection; only the security phrase and the validator are
				// shared.
				dao.VistaConnection = vistaConnection(securityPhrase, nationalIds);
				dao.TreatingListAssembler = (ITreatingListAssembler)context.GetObject("treatingListAssembler");
				return dao;
			});
			context.RegisterPrototype("protocol_FHIE", delegate {
				FhieSessionDataSourceDao dao = new FhieSessionDataSourceDao();
				dao.DaoContext = fhie;
				dao.VistaConnection = vistaConnection(securityPhrase, nationalIds);
				return dao;
			});
			context.RegisterPrototype("protocol_multiSite", delegate {
				MultiSiteDao dao = new MultiSiteDao();
				dao.SiteTableDao = siteTableDao;
				dao.TransformerFilterMap = transforms();
				return dao;
			});
			registerNhin(context);
			registerCds(context);
			registerDas(context, siteTableDao);
			return context;
		}

		/// <summary>The DAS DAO, a sub-DAO of the sites with a DAS data source: its "notes" domain queried at the
		/// DAS service the site list names, with the user's headers, as XML (the notes' content as text or PDF).</summary>
		protected static void registerDas(StaticApplicationContext context, ISiteTableDao siteTableDao)
		{
			DaoContext das = new DaoContext();
			das.Protocol = "DAS";
			das.ParserMap = new Hashtable();
			das.ParserMap.Add("notes", xmlParser("das/das2notes.xsl", "Timestamp"));
			string userHeaders = "userId:X-DAS-User;userSiteId:X-DAS-Site;machineName:X-DAS-Host";
			// One RestTemplate serves every DAS DAO this context makes.
			RestTemplate rest = new RestTemplate();
			// "notes" names both the domain and its Accept entity. The query accepts XML, while
			// the default entity accepts text or PDF for a note's content.
			context.RegisterPrototype("notes", delegate { return httpEntity("application/xml"); });
			context.RegisterPrototype(DasDataSourceDao.DEFAULT_HTTP_ENTITY, delegate { return httpEntity("text/plain, application/pdf"); });
			context.RegisterPrototype("protocol_DAS", delegate {
				DasDataSourceDao dao = new DasDataSourceDao();
				dao.DaoContext = das;
				dao.RestOperations = rest;
				dao.RestDetailClient = rest;
				Hashtable queries = new Hashtable();
				// dasSource runs inside the delegate, so the site table is scanned each time a DAS
				// DAO is made, not at wiring. Its ArgumentException is also raised at that point.
				queries.Add("notes", dasSource(siteTableDao) + "/notes?patientId={patientId}&from={fromDate}&to={toDate}&max={maxRecords}");
				dao.DomainQueryMap = queries;
				Hashtable headers = new Hashtable();
				// The same header list goes to both the notes and ProgressNotes domains.
				headers.Add("notes", userHeaders);
				headers.Add("ProgressNotes", userHeaders);
				dao.DomainHeaderMap = headers;
				return dao;
			});
		}

		protected static HttpEntity httpEntity(string accept)
		{
			// A new entity is made on each call, so no two requests share one headers collection.
			HttpEntity entity = new HttpEntity();
			entity.Headers.Add("Accept", accept);
			return entity;
		}

		/// <summary>The address of the DAS service, as the site list's DAS data source names it.</summary>
		protected static string dasSource(ISiteTableDao siteTableDao)
		{
			// Takes the first DAS source of the first site that has one, in region and site order.
			// Any other DAS sources are ignored.
			foreach (IRegion region in siteTableDao.getSiteTable().Regions)
			{
				foreach (ISite site in region.Sites)
				{
					IDataSource[] sources = site.getDataSourceByProtocol("DAS");
					if (sources != null && sources.Length > 0)
					{
						return sources[0].Source;
					}
				}
			}
			throw new ArgumentException("no DAS data source in the site list");
		}

		/// <summary>The CDS DAO, reading through the CDS service that CAIP's business delegate reaches (the delegate
		/// is asked for on each DAO, so the naming directory is asked only then), its records changed by the
		/// Evaluator's transforms; errors from the service become error rows.</summary>
		protected static void registerCds(StaticApplicationContext context)
		{
			// The templates, XSLTs and evaluator below are built once and shared by every CDS DAO.
			StringTemplateFactory filterTemplates = new StringTemplateFactory();
			filterTemplates.GroupFileName = "cds/cdsFilters.stg";
			StringTemplateGroup filters = (StringTemplateGroup)filterTemplates.GetObject();
			IFormat rows = vhimParser();
			Xml2TextFormat rxDetail = new Xml2TextFormat();
			rxDetail.XslCompiledTransform = xslt("cds/vhim2rxdetail.xsl");
			rxDetail.TextOutput = true;
			Evaluator evaluator = new Evaluator();
			ArrayList prescriptionTransforms = new ArrayList();
			prescriptionTransforms.Add(new RefillsRemainingTransform());
			prescriptionTransforms.Add(new CostFillTransform());
			prescriptionTransforms.Add(new VerifiedTransform());
			Hashtable transformTable = new Hashtable();
			// Only records at /clinicalData/prescription get these three transforms.
			transformTable.Add("/clinicalData/prescription", prescriptionTransforms);
			evaluator.XpathTransformTable = transformTable;
			context.RegisterObject("clinicalDataService", new ClinicalDataServiceInterfaceFactory());
			context.RegisterPrototype("protocol_CDS", delegate {
				VhimReader reader = new VhimReader();
				reader.ClinicalDataServiceInterface = (ClinicalDataServiceInterface)context.GetObject("clinicalDataService");
				reader.Evaluator = evaluator;
				reader.TemplateHelper = new SimpleTemplateHelper();
				reader.ErrorMessage = "<errorSection>{0}: {1}</errorSection>";
				CdsDaoContext cds = new CdsDaoContext();
				cds.IsErrorTolerant = false;
				cds.FilterTemplateGroup = filters;
				cds.AllergyParams = new VhimHandlingParameters(AbstractDataSourceDao.ALLERGIES, "AllergyRead", rows);
				cds.RxopParams = new VhimHandlingParameters("rxop", "PharmacyRead", rows);
				// Prescription detail is rendered as text through its own XSLT, while the other
				// domains go through the shared row parser.
				cds.RxopDetailParams = new VhimHandlingParameters("rxopDetail", "PharmacyRead", rxDetail);
				cds.VitalParams = new VhimHandlingParameters("vitals", "VitalsRead", rows);
				cds.VhimReader = reader;
				Cds2DataSourceDao dao = new Cds2DataSourceDao();
				dao.DaoContext = cds;
				return dao;
			});
		}

		/// <summary>VHIM allergy, prescription and vital sign records as rows.</summary>
		protected static IFormat vhimParser()
		{
			XmlParser parser = xmlParser("cds/vhim2mdo.xsl", "Timestamp");
			// Cost and ObservationValue are parsed in addition to the Timestamp date that
			// xmlParser sets up.
			parser.addParseProperty("Cost", new DoubleTextFormat());
			parser.addParseProperty("ObservationValue", new ObValueFormat());
			return parser;
		}

		protected static XslCompiledTransform xslt(string file)
		{
			// Each call builds its own compiled transform. Transforms made outside the delegates
			// are built once, when create runs.
			XslCompiledTransformFactory factory = new XslCompiledTransformFactory();
			factory.FileInfo = file;
			return (XslCompiledTransform)factory.GetObject();
		}

		/// <summary>The NHIN DAO and, before it (it is one too), the document query and retrieve it finds by type.</summary>
		protected static void registerNhin(StaticApplicationContext context)
		{
			// Shared by the query and retrieve prototypes, and so by every instance they make.
			CommonStringsBuilder strings = new CommonStringsBuilder();
			context.RegisterPrototype("nhinDocQuery", delegate {
				DocQueryParams documents = new DocQueryParams();
				documents.CommunityId = NHIN_COMMUNITY;
				documents.DocumentCodes = new IDocumentCode[] { new DocumentCode("34133-9", "2.16.840.1.113883.6.1") };
				DocQuery query = new DocQuery();
				query.CommonStringsBuilder = strings;
				query.ReportQueryParamsMap = new Hashtable();
				query.ReportQueryParamsMap.Add("NwhinReports", documents);
				return query;
			});
			context.RegisterPrototype("nhinDocRetrieve", delegate {
				DocRetrieveParams retrieveParams = new DocRetrieveParams();
				retrieveParams.CommunityId = NHIN_COMMUNITY;
				retrieveParams.ResultEncoding = Encoding.UTF8;
				DocRetrieve retrieve = new DocRetrieve();
				retrieve.CommonStringsBuilder = strings;
				retrieve.Params = retrieveParams;
				return retrieve;
			});
			// The document row factory, query types and C62 format are shared across all NHIN
			// DAOs.
			NhinToMdoFactory documentRows = new NhinToMdoFactory();
			documentRows.InstanceFactory = instances(typeof(Report));
			documentRows.CreationTimePropertyNames = "Timestamp";
			documentRows.NamePropertyNames = "Title";
			NhinDaoParams domains = new NhinDaoParams();
			Hashtable queryTypes = new Hashtable();
			queryTypes.Add(AbstractDataSourceDao.ALLERGIES, new QueryTypeParams(xmlParser("nhin/cda2allergies.xsl", "Timestamp"), instances(typeof(AllergyRpt))));
			domains.QueryTypeParamDictionary = queryTypes;
			IFormat c62 = xmlParser("nhin/cda2c62.xsl", "DocTimeStamp");
			context.RegisterPrototype("protocol_NHIN", delegate {
				NhinReportDao dao = new NhinReportDao();
				dao.FactoryMap = new Hashtable();
				dao.FactoryMap.Add("NwhinReports", documentRows);
				dao.NhinDaoParams = domains;
				dao.C62Format = c62;
				return dao;
			});
		}

		protected static IFactory instances(Type type)
		{
			return new InstanceFactory(type);
		}

		/// <summary>Makes a new object of the type, with its constructor without parameters, on every call.</summary>
		private class InstanceFactory : IFactory
		{
			private readonly Type type;

			public InstanceFactory(Type type)
			{
				this.type = type;
			}

			public object getInstance()
			{
				// The type needs a public constructor without parameters; otherwise
				// Activator.CreateInstance throws MissingMethodException on each call.
				return Activator.CreateInstance(type);
			}
		}

		/// <summary>A parser of XML through the XSLT (shipped beside the code), reading the named property as a date.</summary>
		protected static XmlParser xmlParser(string xslFile, string dateProperty)
		{
			XmlParser parser = new XmlParser();
			parser.xslCompiledTransform = xslt(xslFile);
			parser.addParseProperty(dateProperty, new MdoDateFormatter());
			return parser;
		}

		/// <summary>The treating sites a patient's record is gathered from leave out the site table's test systems.</summary>
		protected static ITreatingListAssembler testSitesIgnored(ISiteTableDao siteTableDao)
		{
			IgnoringTreatingListAssembler assembler = new IgnoringTreatingListAssembler();
			// A site table without test ids yields an empty list, so no site is left out.
			assembler.SiteIdsToIgnore = siteTableDao.getSiteTable().TestSiteIds ?? new string[0];
			return assembler;
		}

		/// <summary>The filters run over a domain's records from all sites, by domain.</summary>
		protected static IDictionary transforms()
		{
			InvalidNkaFilter nka = new InvalidNkaFilter();
			// The names form one comma-separated string, written in lower case.
			nka.NkaNames = "no known allergies,nka";
			ArrayList allergyFilters = new ArrayList();
			allergyFilters.Add(nka);
			Hashtable filters = new Hashtable();
			filters.Add("AllergyRptMDOs", allergyFilters);
			return filters;
		}

		protected static void setup(DaoContext daoContext, ISiteTableDao siteTableDao, USNationalIdFormat nationalIds)
		{
			daoContext.SiteTableDao = siteTableDao;
			daoContext.NationalIdValidator = nationalIds;
			daoContext.NationalIdFormat = nationalIds;
		}

		protected static IVistaConnection vistaConnection(string securityPhrase, INationalIdValidator validator)
		{
			VistaConnection2 connection = new VistaConnection2();
			connection.SecurityPhrase = securityPhrase;
			connection.NationalIdValidator = validator;
			return connection;
		}

		/// <summary>The parsers of FHIE's numbered report text (N^value lines), each by the line its properties come from.</summary>
		protected static IDictionary fhieParsers()
		{
			ObservationSetParser vitals = new ObservationSetParser();
			// The same array builds both the properties and the chunker, so position N pairs the
			// N-th line with the N-th name. Reordering it shifts every value.
			string[] vitalNames = { "facility", "timestamp", VitalHelper.TEMPERATURE, VitalHelper.PULSE,
				VitalHelper.RESPIRATION, VitalHelper.BLOOD_PRESSURE, VitalHelper.WEIGHT, "units" };
			vitals.ParseProperties = properties(vitalNames);
			vitals.InputNamePropertyMap = new Hashtable();
			// The short input names "t" and "w" map onto the full property names.
			vitals.InputNamePropertyMap.Add("t", VitalHelper.TEMPERATURE);
			vitals.InputNamePropertyMap.Add("w", VitalHelper.WEIGHT);
			vitals.DataChunker = chunker(vitalNames);
			Hashtable parsers = new Hashtable();
			parsers.Add("fhie.allergies", listParser(typeof(AllergyRpt), "Facility", "Timestamp", "Reactants", "Type", "ObservationType", "Id"));
			parsers.Add("fhie.consults", listParser(typeof(Consult), "Facility", "RequestDate", "ConsultService", "Status", "ProcedureType", "Text"));
			parsers.Add("fhie.cytology", listParser(typeof(Cytology), "Facility", "CollectionDate", "Specimen", "AccessionNumber", "Diagnosis"));
			parsers.Add("fhie.familyHistory", listParser(typeof(FamilyHistory), "Facility", "DateEntered", "Problem", "Relationship", "Text"));
			parsers.Add("fhie.otherHistory", listParser(typeof(OtherHistory), "Facility", "DateEntered", "Finding", "Encounter", "Text"));
			parsers.Add("fhie.socialHistory", listParser(typeof(SocialHistory), "Facility", "DateEntered", "Finding", "Text"));
			parsers.Add("fhie.questionnaires", listParser(typeof(Questionnaire), "Facility", "DateEntered", "Title", "Text"));
			parsers.Add("fhie.progressNotes", listParser(typeof(ProgressNote), "Facility", "Timestamp", "Title", "Id", "Text"));
			parsers.Add("fhie.vitals", vitals);
			// A second parser instance, separate from the one the VistA context holds.
			parsers.Add("fhie.otherMedication", otherMedicationParser());
			return parsers;
		}

		protected static IFormat otherMedicationParser()
		{
			return listParser(typeof(OtherMedication), "Facility", "StartDate", "Name", "Status", "DoseRouteSchedule", "DocumentedBy");
		}

		/// <summary>A parser making one object of the type per record; line N sets the N-th property, read as a
		/// date when its name holds "Date" or is "Timestamp"; a repeated "Text" line goes on on a new line.</summary>
		protected static IFormat listParser(Type type, params string[] names)
		{
			DefaultListParser parser = new DefaultListParser();
			parser.TargetType = type;
			parser.ParseProperties = properties(names);
			parser.DataChunker = chunker(names);
			return parser;
		}

		protected static IParseProperty[] properties(params string[] names)
		{
			MdoDateFormatter dates = new MdoDateFormatter();
			// One formatter, tolerant of VistA dates, is shared by every date property in this
			// array.
			dates.VistaDateTolerant = true;
			IParseProperty[] result = new IParseProperty[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				ParseProperty property = new ParseProperty();
				property.PropertyName = names[i];
				// "Date" is matched case-sensitively, but "timestamp" in any case. So "StartDate"
				// and "timestamp" are read as dates, and "updated" is not.
				property.Format = names[i].Contains("Date") || names[i].ToLower() == "timestamp" ? dates : null;
				result[i] = property;
			}
			return result;
		}

		/// <summary>A line a property; a "Text" goes on over its repeated lines.</summary>
		protected static IDataChunker chunker(string[] names)
		{
			ILineChunker[] chunkers = new ILineChunker[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				NumberedSingleItemChunker line = new NumberedSingleItemChunker();
				// Only the exact name "Text" spans lines; "text" would not.
				line.IsMultiline = names[i] == "Text";
				chunkers[i] = line;
			}
			// Lines are split at "^", as in N^value.
			return new NumberedFlatDataChunker(chunkers, "^");
		}
	}
}
