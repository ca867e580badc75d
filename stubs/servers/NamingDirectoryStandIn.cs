// Stand-in for the naming directory (NDS) web service, a Java WebLogic host in production: SOAP 1.1 RPC/encoded on
// 127.0.0.1. It reads and writes the messages with the serializer mappings of the project's own client
// (veldania.med.namingdirectory.webservice.NamingDirectoryService) and answers from an in-memory registry of the
// ServiceInfoVOs it was given by addService/updateService/loadServices (a location without an id is given one).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using veldania.med.namingdirectory.webservice;
using veldania.med.soa.utils.service;

namespace StandIns
{
	public class NamingDirectoryStandIn : StandInServer
	{
		private const string NS = "http://med.va.gov/NamingDirectoryService";
		private const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string ENCODING = "http://schemas.xmlsoap.org/soap/encoding/";
		private readonly List<ServiceInfoVO> registry = new List<ServiceInfoVO>();
		private int nextId = 1;
		private int nextLocationId = 1;

		public NamingDirectoryStandIn(int port) : base(port)
		{
		}

		public string Url
		{
			get { return BaseUrl + "NDSWebService/NamingDirectoryService"; }
		}

		private static XmlSerializer serializer(string element, ParameterInfo[] parameters, Type result)
		{
			SoapReflectionImporter importer = new SoapReflectionImporter(NS + "/encodedTypes");
			importer.IncludeType(typeof(ServiceInfoVO));
			importer.IncludeType(typeof(ServiceLocationVO));
			XmlReflectionMember[] members = result == null
				? parameters.Select(p => new XmlReflectionMember { MemberName = p.Name, MemberType = p.ParameterType }).ToArray()
				: result == typeof(void) ? new XmlReflectionMember[0]
				: new[] { new XmlReflectionMember { MemberName = "result", MemberType = result } };
			return XmlSerializer.FromMappings(new XmlMapping[] { importer.ImportMembersMapping(element, NS, members, true, true, false) })[0];
		}

		protected override void handle(HttpListenerContext context, string body)
		{
			XmlReader reader = XmlReader.Create(new StringReader(body));
			reader.ReadToFollowing("Body", SOAP);
			reader.ReadStartElement();
			reader.MoveToContent();
			string operation = reader.LocalName;
			MethodInfo method = typeof(NamingDirectoryService).GetMethod(operation);
			object[] args = (object[])serializer(operation, method.GetParameters(), null).Deserialize(reader, ENCODING);
			object result;
			try
			{
				result = answer(operation, args);
			}
			catch (ArgumentException ex)
			{
				reply(context, 500, "text/xml; charset=utf-8", "<soap:Envelope xmlns:soap='" + SOAP + "'><soap:Body><soap:Fault>"
					+ "<faultcode>soap:Server</faultcode><faultstring>" + ex.Message + "</faultstring><detail><NdsServiceFinderException>"
					+ "<stackTrace>" + ex.Message + "</stackTrace></NdsServiceFinderException></detail></soap:Fault></soap:Body></soap:Envelope>");
				return;
			}
			StringBuilder xml = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true });
			writer.WriteStartElement("soap", "Envelope", SOAP);
			writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
			writer.WriteStartElement("soap", "Body", SOAP);
			writer.WriteAttributeString("soap", "encodingStyle", SOAP, ENCODING);
			serializer(operation + "Response", null, method.ReturnType).Serialize(writer,
				method.ReturnType == typeof(void) ? new object[0] : new object[] { result }, null, ENCODING);
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.Flush();
			reply(context, 200, "text/xml; charset=utf-8", xml.ToString());
		}

		private object answer(string operation, object[] args)
		{
			lock (registry)
			{
				ServiceInfoVO given = args.Length > 0 ? args[0] as ServiceInfoVO : null;
				switch (operation)
				{
					case "addService":
						given.id = nextId++;
						foreach (ServiceLocationVO location in given.locations ?? new object[0])
						{
							location.locationId = location.locationId == 0 ? nextLocationId++ : location.locationId;
						}
						registry.Add(given);
						return null;
					case "loadServices":
						foreach (object service in (object[])args[0])
						{
							answer("addService", new[] { service });
						}
						return null;
					case "updateService":
						registry[registry.FindIndex(s => s.id == given.id)] = given;
						return null;
					case "removeService":
					case "removeServiceById":
						registry.RemoveAll(s => s.id == given.id || (given.id == 0 && s.name == given.name && s.site == given.site));
						return null;
					case "retrieveService":
						return find((ServiceInfoRequestVO)args[0]);
					case "retrieveLocationsByService":
						return find((ServiceInfoRequestVO)args[0]).locations;
					case "retrieveServiceById":
						return registry.Find(s => s.id == (int)args[0]);
					case "listAllServices":
						return registry.ToArray<object>();
					case "listServicesByName":
						return registry.Where(s => s.name == given.name).ToArray<object>();
					case "listServicesByVersion":
						return registry.Where(s => (given.name == null || s.name == given.name) && sameVersion(s.version, given.version)).ToArray<object>();
					case "listServicesByInterface":
						return registry.Where(s => s.signature == given.signature).ToArray<object>();
					case "listServicesByServiceProvider":
						return registry.Where(s => providers(s).Intersect(providers(given)).Any()).ToArray<object>();
					case "retrieveServiceLocationByID":
						return registry.SelectMany(s => s.locations ?? new object[0]).Cast<ServiceLocationVO>().FirstOrDefault(l => l.locationId == (int)args[0]);
					case "listServicesByTechnology":
						return registry.Where(s => s.technology != null && s.technology.getValue() == given.technology.getValue()).ToArray<object>();
					default:
						throw new ArgumentException("operation " + operation + " is not offered by this naming directory");
				}
			}
		}

		/// <summary>The registered service of the request's name, at its site or at none, of its version if it names one.</summary>
		private ServiceInfoVO find(ServiceInfoRequestVO request)
		{
			ServiceInfoVO found = registry.Find(s => s.name == request.name && (s.site == request.site || String.IsNullOrEmpty(s.site))
				&& (request.version == null || sameVersion(s.version, request.version)));
			if (found == null)
			{
				throw new ArgumentException("no service " + request.name + " for site " + request.site);
			}
			return found;
		}

		private static bool sameVersion(ServiceVersionVO registered, ServiceVersionVO asked)
		{
			return registered == null ? asked == null : asked != null && registered.ToString() == asked.ToString();
		}

		/// <summary>The providers of the service's locations.</summary>
		private static IEnumerable<string> providers(ServiceInfoVO service)
		{
			return (service.locations ?? new object[0]).Cast<ServiceLocationVO>().Select(l => l.provider).Where(p => p != null);
		}
	}
}
