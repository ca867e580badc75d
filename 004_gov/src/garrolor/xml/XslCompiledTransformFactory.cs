/*
 * Supplies a compiled XSLT transform to a Spring container. Setters record the stylesheet
 * location, an optional resolver and whether script and the document() function are allowed. The
 * two flags are pushed into one XsltSettings object each time either changes. GetObject compiles
 * the stylesheet on its first call and returns that same transform afterwards.
 */
using System;
using System.Xml;
using log4net;
using Spring.Objects.Factory;
using System.Xml.Xsl;
using Spring.Core.IO;

namespace veldania.med.garrolor.xml {
	/// <summary>
	/// allows IOC of an XslCompiledTransform
	/// </summary>
	public class XslCompiledTransformFactory : IFactoryObject {
		protected string _fileInfo;
		protected XslCompiledTransform transform;
		protected bool _allowScript;
		protected bool _allowDocumentFunction;
		protected XsltSettings settings;
		protected XmlResolver _resolver;
		protected ILog logger;
		
		public XslCompiledTransformFactory() {
			logger = LogManager.GetLogger(typeof(XslCompiledTransformFactory));
			setupXsltSettings();
		}

		/// <summary>
		/// Called from the constructor and from both flag setters, so settings always mirrors the
		/// latest flag values.
		/// </summary>
		protected virtual void setupXsltSettings() {
			if (settings == null) {
				settings = new XsltSettings();
			}
			settings.EnableDocumentFunction = _allowDocumentFunction;
			settings.EnableScript = _allowScript;
		}

		#region IFactoryObject Members

		public XmlResolver XmlResolver {
			set {
				_resolver = value;
			}
		}

		public bool AllowScript {
			set {
				_allowScript = value;
				setupXsltSettings();
			}
		}

		public bool AllowDocumentFunction {
			set {
				_allowDocumentFunction = value;
				setupXsltSettings();
			}
		}

		public string FileInfo {
			set {
				_fileInfo = value;
			}
		}

		public object GetObject() {
			// Once the transform exists, later changes to the flags, resolver or location do not
			// affect it.
			if (transform == null) {
				if (_resolver == null) {
					// Without a configured resolver, a default XmlUrlResolver resolves the
					// stylesheet's imports and includes.
					_resolver = new XmlUrlResolver();
				}

				//create a new transform
				transform = new XslCompiledTransform(logger.IsDebugEnabled);
				ConfigurableResourceLoader loader = new ConfigurableResourceLoader();
				// The location goes through Spring's resource loader, which turns it into a URI
				// before loading.
				IResource conf = loader.GetResource(_fileInfo);
				Uri memSave = conf.Uri;
				string uri = memSave.ToString();
				transform.Load(uri, settings, _resolver);
			}
			return transform;
		}

		public bool IsSingleton {
			get {
				return true;
			}
		}

		public Type ObjectType {
			get {
				return typeof(XslCompiledTransform);
			}
		}
		#endregion
	}
}
