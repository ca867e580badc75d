// Stand-in for the CDS (Clinical Data Service) web service on 127.0.0.1, as the CAIP delegate replacement in
// stubs/lib/cds calls it: GET .../isAlive answers "true"; POST .../readClinicalData (form: templateId, filterRequest,
// filterId, requestId) answers the VHIM XML of its data file data/cds/<templateId>.xml, keeping only the records
// of the patient named in the filter request (its patientId element), and of the record it names (its
// recordIdentifier element, matching a record's id) if any. An unknown template or patient is answered
// with an errorSection, as the service reports its errors.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;
using System.Xml;

namespace StandIns
{
	public class CdsStandIn : StandInServer
	{
		public static readonly string DataDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "cds");

		public CdsStandIn(int port) : base(port)
		{
		}

		protected override void handle(HttpListenerContext context, string body)
		{
			if (context.Request.Url.AbsolutePath.EndsWith("/isAlive"))
			{
				reply(context, 200, "text/plain", "true");
				return;
			}
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			reply(context, 200, "text/xml; charset=utf-8", readClinicalData(form["templateId"], form["filterRequest"]));
		}

		protected virtual string readClinicalData(string templateId, string filterRequest)
		{
			string file = Path.Combine(DataDirectory, Path.GetFileName(templateId ?? "") + ".xml");
			if (!File.Exists(file))
			{
				return "<errorSection>unknown template " + templateId + "</errorSection>";
			}
			XmlDocument filter = new XmlDocument();
			filter.LoadXml(filterRequest);
			XmlNode patientNode = filter.SelectSingleNode("//patientId");
			string patient = patientNode == null ? "" : patientNode.InnerText.Trim();
			XmlDocument data = new XmlDocument();
			data.Load(file);
			XmlNode recordNode = filter.SelectSingleNode("//recordIdentifier");
			string wanted = "@patient='" + patient.Replace("'", "") + "'"
				+ (recordNode == null ? "" : " and @id='" + recordNode.InnerText.Trim().Replace("'", "") + "'");
			XmlNodeList records = data.DocumentElement.SelectNodes("*[" + wanted + "]");
			if (records.Count < 1)
			{
				return "<errorSection>no clinical data for patient " + patient + "</errorSection>";
			}
			foreach (XmlNode other in data.DocumentElement.SelectNodes("*[not(" + wanted + ")]"))
			{
				data.DocumentElement.RemoveChild(other);
			}
			return data.DocumentElement.OuterXml;
		}
	}
}
