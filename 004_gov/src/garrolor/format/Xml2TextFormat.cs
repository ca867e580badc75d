/*
 * Runs an XSL transform over an XML string and returns the transformed output as a string, acting
 * as a parse-only format. Callers inject the compiled transform, optional extension objects, and
 * either writer settings or the text-output flag through setters. parse uses that flag to choose
 * between the XML-writer path and the plain-text path. The transform must be set before parse is
 * called with non-null data.
 */
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.IO;

using log4net;

using veldania.med.garrolor.util;
using veldania.med.garrolor.format;
using veldania.med.garrolor.xml;
namespace veldania.med.garrolor.format {
	/// <summary>
	/// Summary description for Xml2TextFormat.
	/// </summary>
	public class Xml2TextFormat : AbstractParseOnly{
		public Xml2TextFormat() {
			_logger = log4net.LogManager.GetLogger(this.GetType());
		}
		protected System.Xml.Xsl.XslCompiledTransform _transform;
		protected ILog _logger;
		protected XmlWriterSettings _writerSettings;
		protected IXsltExtension[] _xslExtensions;
		protected bool _textOutput;
		/// <summary>
		/// TextOutput and XmlWriterSettings clear each other: setting one resets the other, so the
		/// last one set decides the output path.
		/// </summary>
		public bool TextOutput {
			set {
				this._textOutput = value; 
				this._writerSettings = null;
			}
		}
		public XslCompiledTransform XslCompiledTransform {
			set { this._transform = value; }
		}
		public XmlWriterSettings XmlWriterSettings {
			set { 
				this._writerSettings = value; 
				this._textOutput = false;
			}
		}
		public IXsltExtension[] XsltExtensions {
			set {this._xslExtensions = value;}
		}
		public override object parse(string data) {
			// Null input gives an empty string without running the transform.
			if (data==null) return "";
			if (_textOutput) return parseToText(data);
			return parseToXml(data);
		}
		/// <summary>
		/// Writes through an XmlWriter, with default settings when none were given. Extension
		/// objects are registered under their namespace URIs only when the array is set.
		/// </summary>
		protected virtual string parseToXml(string aString) {
			StringBuilder result = new StringBuilder();
			XmlWriter resultWriter = null;
			if (this._writerSettings==null) {
				resultWriter= XmlWriter.Create(new StringWriter(result));
			}
			else {
				resultWriter= XmlWriter.Create(new StringWriter(result),_writerSettings);
			}
			if (this._xslExtensions!=null) {
				XsltArgumentList argList = new XsltArgumentList();
				for (int i=0 ; i<_xslExtensions.Length ; i++) {
					argList.AddExtensionObject(_xslExtensions[i].NamespaceUri,_xslExtensions[i].ExtensionObject);
				}			
				_transform.Transform(XmlReader.Create(new StringReader(aString)), argList, resultWriter);
			}
			else {
				_transform.Transform(XmlReader.Create(new StringReader(aString)), resultWriter);
			}
			return result.ToString();
		}
		/// <summary>
		/// Writes straight to a StringWriter so the transform's text output is kept as is, without
		/// XML writer handling. An empty argument list is passed when no extensions are set.
		/// </summary>
		protected virtual string parseToText(string aString) {
			StringBuilder result = new StringBuilder();
			StringWriter resultWriter = new StringWriter(result);
			XsltArgumentList argList = new XsltArgumentList();
			if (this._xslExtensions!=null) {
				for (int i=0 ; i<_xslExtensions.Length ; i++) {
					argList.AddExtensionObject(_xslExtensions[i].NamespaceUri,_xslExtensions[i].ExtensionObject);
				}			
			}
			_transform.Transform(XmlReader.Create(new StringReader(aString)), argList, resultWriter);
			return result.ToString();
		}
	}
}
