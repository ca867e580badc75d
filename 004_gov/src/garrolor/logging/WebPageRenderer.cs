/*
 * Renders ASP.NET Page objects for log4net by filling a StringTemplate named after this renderer's
 * type, with the page as its 'page' attribute. The constructor loads the template group from a
 * directory given by an appSettings key, relative to the application base directory. If that setup
 * throws, the group stays null and every page gets the fallback text from renderDefault. Objects
 * that are not pages are handed back to the renderer map.
 */
using System;
using System.Web.UI;
using System.IO;
using System.Configuration;
using Antlr.StringTemplate;
using Antlr.StringTemplate.Language;
using log4net;
using log4net.ObjectRenderer;

namespace veldania.med.garrolor.logging {
	/// <summary>
	/// Summary description for WebPageRenderer.
	/// </summary>
	public class WebPageRenderer : IObjectRenderer{
		public WebPageRenderer() {
			logger = LogManager.GetLogger(this.GetType());
			try{
				string name = this.GetType().Name;
				if (name.IndexOf('.')>-1) {
					name = name.Substring(name.LastIndexOf('.')+1);
				}
				// typeName is the template name looked up at render time, so the template file
				// must carry this class's name.
				typeName = name;
				path=Path.Combine(AppDomain.CurrentDomain.BaseDirectory, 
					ConfigurationManager.AppSettings[locationString]);
				tempGroup = new StringTemplateGroup("webpageRenderer", path); 
			}
			catch (Exception ex) {
				logger.Warn("error setting up default constructor", ex);
			}
		}
		protected const string locationString = "webPageLogRendererTemplateLocation";
		protected StringTemplateGroup tempGroup;
		protected string path;
		protected ILog logger;
		protected string typeName;
		/// <summary>
		/// Fallback text naming the page type, its session id and the configured template location.
		/// It reads aPage.Session, so the page needs a session.
		/// </summary>
		protected void renderDefault(object item, TextWriter writer) {
			Page aPage = (Page) item;
			writer.WriteLine("Web page named " +
				aPage.GetType().Name + " (sessionId=" + aPage.Session.SessionID +
				") could not be rendered");
			writer.WriteLine("In the appSettings section of the configuration file, add an element called [webPageLogRendererTemplateLocation] with the location of a stringtemplate named '" + typeName+ ".st'");
			writer.WriteLine("The current location is set to [" + path + "]");
		}
		#region IObjectRenderer Members

		public void RenderObject(log4net.ObjectRenderer.RendererMap rendererMap, object obj, System.IO.TextWriter writer) {
			if (!(obj is Page)) {
				rendererMap.FindAndRender(obj, writer);
				return;
			}
			if (this.tempGroup==null) {
				renderDefault(obj, writer);
				return;
			}
			try{
				StringTemplate template = tempGroup.GetInstanceOf(typeName);
				template.SetAttribute("page", obj);
				writer.Write( template.ToString());
			} catch(Exception ex) {
				// A template failure is logged first and then followed by the fallback text, so
				// the log output still identifies the page.
				if (logger.IsErrorEnabled) {
					logger.Error("error rendering web page", ex);
				}
				writer.WriteLine("Error rendering web page");
				renderDefault(obj, writer);
			}
		}

		#endregion
	}
}
