/*
 * Builds a throwaway ASP.NET application in a temporary directory, hosts it in a separate
 * application domain and sends it one request. Host runs inside that domain, and the test calls it
 * across the domain boundary. Worker writes the response headers into a dictionary that Host.Get
 * then flattens into text. The test checks three things: URL remapping, log rendering of the page,
 * and the no-cache headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace Backend.Tests.Utilities
{
	public class WebTests
	{
		/// <summary>Runs requests inside an ASP.NET application domain (System.Web.Hosting under Mono).</summary>
		public class Host : MarshalByRefObject
		{
			/// <summary>
			/// Worker sends the body to output and the headers into sent. The headers come back as
			/// "Name: value\n" lines, one per dictionary entry.
			/// </summary>
			public string Get(string page, out string headers)
			{
				StringWriter output = new StringWriter();
				IDictionary<string, string> sent = new Dictionary<string, string>();
				HttpRuntime.ProcessRequest(new Worker(page, output, sent));
				headers = "";
				foreach (KeyValuePair<string, string> header in sent)
				{
					headers += header.Key + ": " + header.Value + "\n";
				}
				return output.ToString();
			}
		}

		class Worker : SimpleWorkerRequest
		{
			private readonly IDictionary<string, string> headers;

			/// <summary>
			/// The page is passed with an empty query string.
			/// </summary>
			public Worker(string page, TextWriter output, IDictionary<string, string> headers) : base(page, "", output)
			{
				this.headers = headers;
			}

			public override void SendKnownResponseHeader(int index, string value)
			{
				// Known headers arrive as an index and are turned into their names, so both kinds
				// share one dictionary. A repeated name overwrites its earlier value.
				headers[GetKnownResponseHeaderName(index)] = value;
			}

			public override void SendUnknownResponseHeader(string name, string value)
			{
				headers[name] = value;
			}
		}

		[Fact]
		public void UrlMapperAndWebPageRendererRunInAspNet()
		{
			string app = Path.Combine(Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(app, "bin"));
			Directory.CreateDirectory(Path.Combine(app, "new"));
			Directory.CreateDirectory(Path.Combine(app, "templates"));
			// Every DLL next to the tests goes into bin, so the hosted application can load the
			// module and page types.
			foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				File.Copy(dll, Path.Combine(app, "bin", Path.GetFileName(dll)));
			}
			// The config maps /old to /new/page.aspx through the UrlMapper module and points the
			// renderer at the templates folder.
			File.WriteAllText(Path.Combine(app, "web.config"), @"<?xml version='1.0'?>
<configuration>
  <configSections><sectionGroup name='urlMapper'>
    <section name='mapping' type='System.Configuration.NameValueSectionHandler'/></sectionGroup></configSections>
  <urlMapper><mapping><add key='/old' value='/new/page.aspx'/></mapping></urlMapper>
  <appSettings><add key='webPageLogRendererTemplateLocation' value='templates'/></appSettings>
  <system.web><httpModules><add name='UrlMapper' type='veldania.med.garrolor.web.UrlMapper, Backend'/></httpModules></system.web>
</configuration>");
			// After the remap, Path reads /new/page.aspx while RawUrl still reads /old, which is
			// what the assertion expects.
			File.WriteAllText(Path.Combine(app, "templates", "WebPageRenderer.st"), "page $page.Request.Path$ of $page.Request.RawUrl$");
			File.WriteAllText(Path.Combine(app, "new", "page.aspx"), @"<%@ Page Language='C#' %><%
veldania.med.garrolor.web.CachePolicyHelper.setupNoCachePolicy(Response);
log4net.ObjectRenderer.RendererMap map = new log4net.ObjectRenderer.RendererMap();
map.Put(typeof(System.Web.UI.Page), new veldania.med.garrolor.logging.WebPageRenderer());
Response.Write(map.FindAndRender(this)); %>");

			Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", app);
			string headers;
			Assert.Equal("page /new/page.aspx of /old", host.Get("old", out headers).Trim());
			Assert.Contains("Cache-Control: no-cache\n", headers);
			Assert.Contains("Pragma: no-cache\n", headers);
		}
	}
}
