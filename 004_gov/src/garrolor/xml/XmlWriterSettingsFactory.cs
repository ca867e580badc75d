/*
 * Builds one XmlWriterSettings object for a Spring container. The constructor creates it with Auto
 * conformance, and the write-only properties copy configured values straight onto it. GetObject
 * returns that same instance every time, and it is reported as a singleton, so every holder shares
 * it and any setter called later changes it for all of them.
 */
using System.Text;
using System.Xml;
using Spring.Objects.Factory;

namespace veldania.med.garrolor.xml {
	/// <summary>
	/// sets up the object's properties and returns that XmlWriterSettings
	/// to Spring for IOC, so that we don't have many objects for multiple
	/// transforms, etc. simply to get a specific formatting scheme
	/// </summary>
	public class XmlWriterSettingsFactory : IFactoryObject {
		protected XmlWriterSettings settings;

		public XmlWriterSettingsFactory() {
			settings = new XmlWriterSettings();
			// Auto stays in effect unless ConformanceLevelString replaces it.
			settings.ConformanceLevel = ConformanceLevel.Auto;
		}

		#region IFactoryObject Members

		public object GetObject() {
			return settings;
		}

		public bool IsSingleton {
			get { return true; }
		}

		public System.Type ObjectType {
			get { return typeof(XmlWriterSettings); }
		}

		#endregion

		public bool CheckCharacters {
			set { settings.CheckCharacters = value; }
		}

		public bool CloseOutput {
			set { settings.CloseOutput = value; }
		}

		public bool Indent {
			set { settings.Indent = value; }
		}

		public bool NewLineOnAttributes {
			set { settings.NewLineOnAttributes = value; }
		}

		public bool OmitXmlDeclaration {
			set { settings.OmitXmlDeclaration = value; }
		}

		/// <summary>
		/// Matching ignores case, so "Document" and "DOCUMENT" both select Document. Any other text
		/// throws ArgumentException, and a null value fails at ToLower before any comparison.
		/// </summary>
		public string ConformanceLevelString {
			set {
				if ("auto".Equals(value.ToLower())) {
					settings.ConformanceLevel = ConformanceLevel.Auto;
					return;
				} else if ("document".Equals(value.ToLower())) {
					settings.ConformanceLevel = ConformanceLevel.Document;
					return;
				} else if ("fragment".Equals(value.ToLower())) {
					settings.ConformanceLevel = ConformanceLevel.Fragment;
					return;
				} else {
					throw new System.ArgumentException("level '" + value + "' is invalid.  Use 'document', 'auto', or 'fragment'");
				}
			}
		}

		public Encoding Encoding {
			set { settings.Encoding = value; }
		}

		public string IndentChars {
			set { settings.IndentChars = value; }
		}

		public string NewLineChars {
			set { settings.NewLineChars = value; }
		}

		public NewLineHandling NewLineHandling {
			set { settings.NewLineHandling = value; }
		}
	}
}
