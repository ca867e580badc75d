using System;
using System.Text;
using System.Web;
using System.Collections.Specialized;
using System.Configuration;

namespace veldania.med.garrolor.web {
	public class UrlMapper : IHttpModule {
		protected NameValueCollection map = (NameValueCollection)ConfigurationManager.GetSection("urlMapper/mapping");

		public UrlMapper() {
			// An empty mapping section is treated as absent, so requests skip the lookup entirely.
			if (map != null && map.Count < 1) {
				map = null;
			}
		}
		#region IHttpModule Members

		public virtual void Dispose() {
			map = null;
		}

		public virtual void Init(HttpApplication context) {
			// Rewriting on BeginRequest means every later stage of the request sees the rewritten
			// path.
			context.BeginRequest += new EventHandler(maybeRemapUrl);
		}
		#endregion

		public virtual void maybeRemapUrl(object sender, EventArgs e) {
			if (map != null) {
				HttpApplication appl = (HttpApplication)sender;
				for (int i=0; i<map.Count; i++) {
					// The first key found anywhere in the path wins. Path "/a/old/x" with key
					// "old" and value "new.aspx" becomes "/a/new.aspx".
					int idx = appl.Request.Path.LastIndexOf(map.GetKey(i));
					if (idx > -1) {
						updateUrl(appl, idx, map[map.GetKey(i)]);
						return;
					}
				}
			}
		}

		/// <summary>
		/// remaps the url in the HttpApplication instance; keeps the first length number of characters,
		/// and appends the val string to its end.  It then re-constructs the url, and resets the HttpContext's
		/// Request.Path to the newly updated url.
		/// </summary>
		/// <param name="appl">the application, to whose HttpContext we will update the url path</param>
		/// <param name="length">how many characters to keep from the start of the Request.Path</param>
		/// <param name="val">what to put in after the first "length" characters</param>
		public static void updateUrl(HttpApplication appl, int length, string val) {
			StringBuilder newPath = new StringBuilder();
			newPath.Append(appl.Request.Path.Substring(0, length));
			newPath.Append(val);
			appl.Context.RewritePath(newPath.ToString());
		}
	}
}
