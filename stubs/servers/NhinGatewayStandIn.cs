// Stand-in for the NHIN adapter gateway (EntityDocQuery, EntityDocRetrieve) on 127.0.0.1: SOAP 1.1
// document/literal, dispatching on the SOAPAction header. The cross-gateway query answers the documents of its data
// file data/nhin/documents.xml that match the request's patient id, class codes and service dates, as ebRIM
// ExtrinsicObjects; an unknown patient gets a RegistryError, a request without a patient id a SOAP Fault. The
// retrieve answers the requested document inline (base64), or a RegistryError when the repository does not hold it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace StandIns
{
	public class NhinGatewayStandIn : StandInServer
	{
		public static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "nhin", "documents.xml");
		private const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string RIM = "urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0";
		private const string RS = "urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0";
		private const string SUCCESS = "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success";
		private const string FAILURE = "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Failure";
		private readonly XmlDocument documents = new XmlDocument();

		public NhinGatewayStandIn(int port) : base(port)
		{
			documents.Load(DataFile);
		}

		public string Url
		{
			get { return BaseUrl + "NHINAdapterGateway"; }
		}

		protected override void handle(HttpListenerContext context, string body)
		{
			XmlDocument request = new XmlDocument();
			request.LoadXml(body);
			XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("rim", RIM);
			ns.AddNamespace("xdsb", "urn:ihe:iti:xds-b:2007");
			string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
			try
			{
				string answer = action == "urn:RespondingGateway_CrossGatewayQuery" ? query(request, ns)
					: action == "urn:RespondingGateway_CrossGatewayRetrieve" ? retrieve(request, ns)
					: throw new ArgumentException("unknown SOAPAction " + action);
				reply(context, 200, "text/xml; charset=utf-8", envelope(answer));
			}
			catch (ArgumentException ex)
			{
				reply(context, 500, "text/xml; charset=utf-8", envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
					+ SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>"));
			}
		}

		private static string envelope(string body)
		{
			return "<soap:Envelope xmlns:soap='" + SOAP + "'><soap:Body>" + body + "</soap:Body></soap:Envelope>";
		}

		private static string slot(XmlDocument request, XmlNamespaceManager ns, string name)
		{
			XmlNode value = request.SelectSingleNode("//rim:AdhocQuery/rim:Slot[@name='" + name + "']/rim:ValueList/rim:Value", ns);
			return value == null ? null : value.InnerText;
		}

		private static string attribute(XmlNode node, string name)
		{
			return node.Attributes[name] == null ? "" : node.Attributes[name].Value;
		}

		private string query(XmlDocument request, XmlNamespaceManager ns)
		{
			// Only the patient id, class code and service time slots are read;
			// $XDSDocumentEntryStatus, which XDS FindDocuments requires and filters on, is ignored
			// in this stub.
			string patient = (slot(request, ns, "$XDSDocumentEntryPatientId") ?? "").Split('^')[0];
			if (patient == "")
			{
				throw new ArgumentException("$XDSDocumentEntryPatientId is required");
			}
			// A query without $XDSDocumentEntryClassCode matches only documents whose classCode is
			// empty in this stub. In XDS FindDocuments the class code is optional, and leaving it
			// out filters nothing.
			string classCodes = slot(request, ns, "$XDSDocumentEntryClassCode") ?? "";
			string[] codes = classCodes.StartsWith("(") ? classCodes.Trim('(', ')').Split(',').Select(c => c.Trim('\'').Split('^')[0]).ToArray()
				: new[] { classCodes };
			string from = slot(request, ns, "$XDSDocumentEntryServiceStartTimeFrom");
			string to = slot(request, ns, "$XDSDocumentEntryServiceStopTimeTo");
			List<XmlNode> ofPatient = documents.DocumentElement.SelectNodes("document").Cast<XmlNode>()
				.Where(d => attribute(d, "patient") == patient).ToList();
			StringBuilder answer = new StringBuilder("<query:AdhocQueryResponse xmlns:query='urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0' xmlns:rim='"
				+ RIM + "' xmlns:rs='" + RS + "' status='" + (ofPatient.Count == 0 ? FAILURE : SUCCESS) + "'>");
			if (ofPatient.Count == 0)
			{
				answer.Append(registryError("XDSUnknownPatientId", "patient " + patient + " is not known to this community"));
			}
			answer.Append("<rim:RegistryObjectList>");
			foreach (XmlNode d in ofPatient.Where(d => codes.Contains(attribute(d, "classCode"))
				&& (from == null || string.CompareOrdinal(attribute(d, "serviceStartTime"), from) >= 0)
				&& (to == null || string.CompareOrdinal(attribute(d, "serviceStopTime"), to) <= 0)))
			{
				answer.Append("<rim:ExtrinsicObject id='urn:uuid:" + attribute(d, "id") + "' home='" + attribute(d, "home") + "'>");
				foreach (string slotName in new[] { "creationTime", "serviceStartTime", "serviceStopTime", "repositoryUniqueId" })
				{
					answer.Append("<rim:Slot name='" + slotName + "'><rim:ValueList><rim:Value>" + attribute(d, slotName) + "</rim:Value></rim:ValueList></rim:Slot>");
				}
				answer.Append("<rim:Name>" + localized(attribute(d, "name")) + "</rim:Name>");
				answer.Append("<rim:Classification nodeRepresentation='" + attribute(d, "classCode") + "'><rim:Name>" + localized(attribute(d, "className"))
					+ "</rim:Name></rim:Classification>");
				answer.Append("<rim:ExternalIdentifier value='" + attribute(d, "id") + "'><rim:Name>" + localized("XDSDocumentEntry.uniqueId")
					+ "</rim:Name></rim:ExternalIdentifier></rim:ExtrinsicObject>");
			}
			return answer.Append("</rim:RegistryObjectList></query:AdhocQueryResponse>").ToString();
		}

		private static string localized(string value)
		{
			return "<rim:LocalizedString value='" + SecurityElement.Escape(value) + "'/>";
		}

		private static string registryError(string code, string text)
		{
			return "<rs:RegistryErrorList highestSeverity='urn:oasis:names:tc:ebxml-regrep:ErrorSeverityType:Error'><rs:RegistryError errorCode='"
				+ code + "' codeContext='" + SecurityElement.Escape(text) + "' severity='urn:oasis:names:tc:ebxml-regrep:ErrorSeverityType:Error'"
				+ " location='NHIN gateway stand-in'>" + SecurityElement.Escape(text) + "</rs:RegistryError></rs:RegistryErrorList>";
		}

		private string retrieve(XmlDocument request, XmlNamespaceManager ns)
		{
			XmlNode wanted = request.SelectSingleNode("//xdsb:DocumentRequest", ns);
			string id = wanted.SelectSingleNode("xdsb:DocumentUniqueId", ns).InnerText;
			string repository = wanted.SelectSingleNode("xdsb:RepositoryUniqueId", ns).InnerText;
			XmlNode document = documents.DocumentElement.SelectNodes("document").Cast<XmlNode>()
				.FirstOrDefault(d => attribute(d, "id") == id && attribute(d, "repositoryUniqueId") == repository);
			StringBuilder answer = new StringBuilder("<RetrieveDocumentSetResponse xmlns='urn:ihe:iti:xds-b:2007' xmlns:rs='" + RS + "'>");
			if (document == null)
			{
				return answer.Append("<rs:RegistryResponse status='" + FAILURE + "'>" + registryError("XDSDocumentUniqueIdError",
					"repository " + repository + " holds no document " + id) + "</rs:RegistryResponse></RetrieveDocumentSetResponse>").ToString();
			}
			string text = document.FirstChild.OuterXml;
			// The DocumentResponse carries only the base64 Document, unlike XDS.b, whose response
			// also gives each document's RepositoryUniqueId, DocumentUniqueId and mimeType.
			return answer.Append("<rs:RegistryResponse status='" + SUCCESS + "'/><DocumentResponse><Document>"
				+ Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + "</Document></DocumentResponse></RetrieveDocumentSetResponse>").ToString();
		}
	}
}
