using System;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using StandIns;
using veldania.med.garrolor.web;
using veldania.med.garrolor.xml;
using veldania.med.namingdirectory.webservice;
using Xunit;

namespace Backend.Tests.Services
{
	public class SoapClientTests
	{
		/// <summary>A SOAP client whose call carries the logging extension's attribute.</summary>
		[WebServiceBinding(Name = "NamingDirectoryServicePort", Namespace = "http://med.va.gov/NamingDirectoryService")]
		public class LoggedDirectoryClient : SoapHttpClientProtocol
		{
			/// <summary>
			/// The extension attribute on the method attaches the logger to this call only. The RPC
			/// attributes match the directory's namespace.
			/// </summary>
			[SoapLoggerExtension]
			[SoapRpcMethod("", RequestNamespace = "http://med.va.gov/NamingDirectoryService", ResponseNamespace = "http://med.va.gov/NamingDirectoryService")]
			[return: System.Xml.Serialization.SoapElement("result")]
			public object[] listAllServices()
			{
				// Invoke returns the response's values, and index 0 is the "result" element.
				return (object[])Invoke("listAllServices", new object[0])[0];
			}
		}

		[Fact]
		public void FactoryMakesTheClientByNameAndTheExtensionLogsTheCall()
		{
			using (NamingDirectoryStandIn nds = new NamingDirectoryStandIn(0))
			{
				WebServiceFactory factory = new WebServiceFactory();
				// The name is all lower case while the type is NamingDirectoryService, yet it
				// resolves.
				factory.ServiceClassName = "veldania.med.namingdirectory.webservice.namingdirectoryservice";
				NamingDirectoryService client = (NamingDirectoryService)factory.getInstance();
				client.Url = nds.Url;
				Assert.Empty(client.listAllServices());
				factory.ServiceClassName = "no.such.Client";
				// An unknown class name throws ArgumentException, not null.
				Assert.Throws<ArgumentException>(() => factory.getInstance());

				// The appender is added to the logger named for LoggedDirectoryClient at Debug.
				// Configured is set so the hierarchy passes events on.
				Logger logger = (Logger)LogManager.GetLogger(typeof(LoggedDirectoryClient)).Logger;
				MemoryAppender memory = new MemoryAppender();
				logger.AddAppender(memory);
				logger.Level = Level.Debug;
				logger.Hierarchy.Configured = true;
				LoggedDirectoryClient logged = new LoggedDirectoryClient();
				logged.Url = nds.Url;
				Assert.Empty(logged.listAllServices());
				string[] lines = memory.GetEvents().Select(e => e.RenderedMessage).ToArray();
				// The request is logged after serializing and names listAllServices. The reply is
				// logged before deserializing and names listAllServicesResponse.
				Assert.Contains(lines, l => l.Contains("AfterSerialize;") && l.Contains("listAllServices"));
				Assert.Contains(lines, l => l.Contains("BeforeDeserialize;") && l.Contains("listAllServicesResponse"));
			}
		}
	}
}
