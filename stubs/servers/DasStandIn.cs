// Stand-in for the DAS (Data Access Service) REST service on 127.0.0.1. GET .../notes?patientId=&from=&to=&max=
// answers, as XML, the notes of its data file data/das/notes.xml for the patient whose dates (yyyyMMdd, compared
// with the first 8 characters of from and to; empty for no bound) lie in the range, each with the URL of its
// content; GET .../notes/<id> answers a note's content, as text or as the bytes of its media type. Every request
// must name its user (X-DAS-User, X-DAS-Site: 403 otherwise); the list is served as application/xml only (406 when
// the request does not accept it); an unknown patient or note is 404.
using System;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.IO;
using System.Xml;

namespace StandIns
{
	public class DasStandIn : StandInServer
	{
		public static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "das", "notes.xml");
		private readonly XmlDocument notes = new XmlDocument();

		public DasStandIn(int port) : base(port)
		{
			notes.Load(DataFile);
		}

		public string Url
		{
			get { return BaseUrl + "das"; }
		}

		protected override void handle(HttpListenerContext context, string body)
		{
			HttpListenerRequest request = context.Request;
			if (string.IsNullOrEmpty(request.Headers["X-DAS-User"]) || string.IsNullOrEmpty(request.Headers["X-DAS-Site"]))
			{
				reply(context, 403, "text/plain", "the request names no user");
				return;
			}
			string path = request.Url.AbsolutePath;
			if (path.EndsWith("/das/notes"))
			{
				if (!(request.Headers["Accept"] ?? "").Contains("application/xml"))
				{
					reply(context, 406, "text/plain", "notes are served as application/xml");
					return;
				}
				list(context, request.QueryString["patientId"] ?? "", bound(request.QueryString["from"], "00000000"),
					bound(request.QueryString["to"], "99999999"), int.Parse(request.QueryString["max"] ?? "10000"));
				return;
			}
			XmlElement note = (XmlElement)notes.DocumentElement.SelectSingleNode("note[@id='" + path.Substring(path.LastIndexOf('/') + 1).Replace("'", "") + "']");
			if (note == null)
			{
				reply(context, 404, "text/plain", "no such note");
				return;
			}
			string mimeType = note.GetAttribute("mimeType");
			reply(context, 200, mimeType, note.HasAttribute("base64") ? Convert.FromBase64String(note.GetAttribute("base64")) : Encoding.UTF8.GetBytes(note.InnerText));
		}

		private static string bound(string date, string none)
		{
			return string.IsNullOrEmpty(date) ? none : date.Substring(0, Math.Min(8, date.Length));
		}

		private void list(HttpListenerContext context, string patient, string from, string to, int max)
		{
			XmlElement[] ofPatient = notes.DocumentElement.SelectNodes("note").Cast<XmlElement>().Where(n => n.GetAttribute("patient") == patient).ToArray();
			if (ofPatient.Length == 0)
			{
				reply(context, 404, "text/plain", "no such patient");
				return;
			}
			StringBuilder answer = new StringBuilder("<notes>");
			foreach (XmlElement note in ofPatient.Where(n => string.CompareOrdinal(n.GetAttribute("date"), from) >= 0
				&& string.CompareOrdinal(n.GetAttribute("date"), to) <= 0).Take(max))
			{
				answer.Append("<note date='" + note.GetAttribute("date") + "' title='" + SecurityElement.Escape(note.GetAttribute("title"))
					+ "' mimeType='" + note.GetAttribute("mimeType") + "' href='" + Url + "/notes/" + note.GetAttribute("id") + "'/>");
			}
			reply(context, 200, "application/xml; charset=utf-8", answer.Append("</notes>").ToString());
		}
	}
}
