using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;

using log4net;

using veldania.med.garrolor.exceptions;
using veldania.med.garrolor.format;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;

namespace veldania.med.mdo.parsing
{
	/// <summary>
	/// Turns XML into an IList: each child of a list element becomes a new instance of the class
	/// the child's name gives, or a basic value.
	/// </summary>
	public class XmlParser:AbstractParseOnly
	{
		/// <param>newValue the value to set.
		/// </param>
		virtual public XslCompiledTransform xslCompiledTransform
		{
			// When set, parse runs the input through this transform and reads its output instead.
			set
			{
				transformer = value;
			}
			
		}
		/// <summary>
		/// <param>newValue the value to set.
		/// </param>
		/// </summary>
		virtual public IParseProperty[] ParseProperties
		{
			// Hashtable.Add throws on duplicate keys, so two properties with the same name make
			// this throw.
			set
			{
				if (value != null)
				{
					for (int i = 0; i < value.Length; i++)
					{
						addParseProperty(value[i].PropertyName, value[i].Format);
					}
				}
			}
			
		}
		protected log4net.ILog logger;
		protected XslCompiledTransform transformer;
		protected static readonly Type[] EMPTY_CLASS_ARY = new Type[0];
		protected static readonly System.Object[] EMPTY_OBJECT_ARY = new System.Object[0];
		// map of XML node names/contained objects (IFormat)
		protected IDictionary xmlNamePropertyMap;
		
		public XmlParser()
		{
			logger = LogManager.GetLogger(typeof(XmlParser));
		}
		
		/// <summary>
		/// Same key rule as ParseProperties; a second add under one key throws.
		/// </summary>
		public virtual void  addParseProperty(System.String propertyName, IFormat parser)
		{
			if (xmlNamePropertyMap == null)
			{
				xmlNamePropertyMap = new System.Collections.Hashtable();
			}
			xmlNamePropertyMap.Add(propertyName, parser);
		}
		
		/// <summary>
		/// A missing and an empty format attribute both give null.
		/// </summary>
		public virtual System.String getFormatAttribute(XmlReader reader)
		{
			if (reader.HasAttributes)
			{
				System.String formatName = reader.GetAttribute("format");
				if (formatName != null && formatName.Length > 0)
					return formatName;
			}
			return null;
		}
		
		/// <summary>
		/// className must resolve through Type.GetType and have a public no-argument constructor;
		/// any failure, including an unknown name, is rethrown with the name in the message.
		/// </summary>
		protected static System.Object getNewInstance(System.String className)
		{
			try
			{
				System.Type type = Type.GetType(className);
				ConstructorInfo ctor = type.GetConstructor(EMPTY_CLASS_ARY);
				return ctor.Invoke(EMPTY_OBJECT_ARY);
			}
			catch (System.Exception e)
			{
				throw new System.Exception("error parsing XML to create '" + className + "'", e);
			}
		}
		
		/// <summary>
		/// With no format found the raw text is returned; a failing format is rethrown with type,
		/// property and data in the message.
		/// </summary>
		protected virtual System.Object getObjectOrText(System.String typeName, System.String propertyName, string formatName, System.String data)
		{
			IFormat parser = getFormat(typeName, propertyName, formatName);
			if (parser == null)
			{
				return data;
			}
			else
			{
				// try to use parser to convert data
				System.String errStr;
				try
				{
					return parser.parse(data);
				}
				catch (System.Exception e)
				{
					if (data == null)
					{
						data = "[null]";
					}
					errStr = "error parsing XML property for type '" + typeName + "' to create '" + propertyName + "'; data='" + data + "'";
					if (logger.IsDebugEnabled)
					{
						logger.Error(errStr, e);
					}
					throw new System.Exception(errStr, e);
				}
			}
		}
		
		// PRECONDITION:
		//   typeName != null
		//   propName != null
		protected virtual IFormat getFormat(System.String typeName, System.String propName, System.String formatName)
		{
			// With nothing registered, the precondition checks below are skipped as well.
			if (xmlNamePropertyMap == null)
				return null;
			
			// ********** START PRECONDITION TESTS
			if (typeName == null)
			{
				throw new IllegalStateException("typeName cannot be null");
			}
			if (typeName.Length < 1)
			{
				throw new IllegalStateException("typeName cannot be empty");
			}
			if (propName == null)
			{
				throw new IllegalStateException("for '" + typeName + "':propertyName cannot be null");
			}
			if (propName.Length < 1)
			{
				throw new IllegalStateException("for '" + typeName + "':propertyName cannot be empty");
			}
			// ********** END PRECONDITION TESTS
			
			// try to match \type:property:format\ first
			if (formatName != null)
			{
				// Most specific key wins: type 'Dose', property 'amount', format 'mg' tries
				// 'Dose:amount:mg', 'amount:mg', 'Dose:amount', then 'amount'.
				System.String k = typeName + ":" + propName + ":" + formatName;
				if (xmlNamePropertyMap.Contains(k))
				{
					return (IFormat) xmlNamePropertyMap[k];
				}
				
				// strip type, and try \property:format\
				int tLen = (typeName.Length + 1);
				// Dropping 'type:' from k leaves 'property:format'.
				if ((k.Length > tLen) && xmlNamePropertyMap.Contains(k.Substring(tLen)))
				{
					return (IFormat) xmlNamePropertyMap[k.Substring(tLen)];
				}
			}
			
			// try \type:property\
			System.String key = typeName + ":" + propName;
			if (xmlNamePropertyMap.Contains(key))
			{
				return (IFormat) xmlNamePropertyMap[key];
			}
			
			// try \property\
			if (xmlNamePropertyMap.Contains(propName))
			{
				return (IFormat) xmlNamePropertyMap[propName];
			}
			
			return null;
		}
		
		public override System.Object parse(System.String data)
		{
			bool debugging = logger.IsDebugEnabled;
			// Null or blank input gives the shared empty list, not a new one.
			if (data == null)
			{
				if (debugging)
				{
					logger.Debug("null data; returning empty List");
				}
				return CollectionUtils.EmptyListInstance;
			}
			if ("".Equals(data.Trim()))
			{
				if (debugging)
				{
					logger.Debug("empty data; returning empty list");
				}
				return CollectionUtils.EmptyListInstance;
			}
			
			if (transformer != null)
			{
				if (debugging)
				{
					logger.Debug("transforming data\n::transformer::\n" + transformer + "\n::data::\n" + data);
				}
				System.Text.StringBuilder xmlWriter = new System.Text.StringBuilder();
				// The transform's output replaces data, so the reader below sees only the
				// transformed XML.
				transformer.Transform(XmlReader.Create(new StringReader(data)), XmlWriter.Create(xmlWriter));
				
				System.String original = data;
				data = xmlWriter.ToString();
				if (debugging)
				{
					logger.Debug("transformed done;\nfrom\n" + original + "\nto\n" + data);
				}
			}
			
			XmlReader reader = XmlReader.Create(new StringReader(data));
			System.Collections.IList results = new System.Collections.ArrayList();
			// Each element met here is treated as a list; processObjectList reads its children as
			// the objects.
			while (reader.Read())
			{
				if (debugging)
				{
					logger.Debug("processing node type " + reader.NodeType);
				}
				
				if (reader.NodeType.Equals(XmlNodeType.Element))
				{
					processObjectList(reader, results, debugging);
				}
			}
			return results;
		}
		
		// Assumes element begin tag has already been read by reader
		protected virtual void  processObjectList(XmlReader reader, IList results, bool debugging)
		{
			// One wrapper serves every object of the list; processObject points it at each new
			// instance.
			IBeanWrapper wrapper = new BeanWrapper();
			while (reader.Read())
			{
				// We're expecting this to be the next element in the list
				if (reader.NodeType.Equals(XmlNodeType.Element))
				{
					processObject(reader, results, wrapper, debugging);
				}
					// Found the closing tag, we're done
				else if (reader.NodeType.Equals(XmlNodeType.EndElement))
				{
					break;
				}
			}
			// allow wrapper to release reference to wrapped object
			wrapper.WrappedInstance = "";
		}
		
		// Element tag already read, but other parts of the element (like attributes) have not
		protected virtual void  processObject(XmlReader reader, IList results, IBeanWrapper wrapper, bool debugging)
		{
			// Unless it names a basic type, the element name is passed to Type.GetType as the
			// class to create.
			System.String typeName = reader.Name;
			
			// Add basic types, like strings, bools, etc, which have serialized elements instead of arrays
			if (IsBasicType(typeName))
			{
				AddBasicItem(reader, typeName, results, debugging);
				return;
			}
			
			System.Object tempObj = getNewInstance(typeName);
			results.Add(tempObj);
			
			// If the element is "<SomeElement/>", there are no child elements
			if (!reader.IsEmptyElement)
			{
				// Serialized format is <SomeElement>prop1..</SomeElement>, gather properties
				wrapper.WrappedInstance = tempObj;
				processProperties(reader, typeName, wrapper, debugging);
			}
		}
		
		protected virtual void  AddBasicItem(XmlReader reader, System.String typeName, IList results, bool debugging)
		{
			if (debugging)
			{
				logger.Debug(System.String.Format("trying to add type '{0}' to result list", typeName));
			}
			
			// lower case is cheaper than EqualsIgnoreCase
			typeName = typeName.Trim().ToLower();
			// IsEmptyElement must be taken before Read moves the reader off the start tag.
			bool isEmpty = reader.IsEmptyElement;
			// For '<int/>' the reader stays on the start tag, so the non-text branch below gives
			// the default.
			if (isEmpty || reader.Read())
			{
				System.Object newVal = null;
				// Non-text content gives defaults: "", false, 0 or 0.0. Text that does not parse
				// throws FormatException.
				if ("string".Equals(typeName))
				{
					if (reader.NodeType.Equals(XmlNodeType.Text))
						newVal = reader.Value;
					else
					// If <string></string> was parsed, set to blank string
						newVal = "";
				}
				else if ("bool".Equals(typeName))
				{
					if (reader.NodeType.Equals(XmlNodeType.Text))
						newVal = System.Boolean.Parse(reader.Value);
					else
						newVal = false;
				}
				else if ("int".Equals(typeName))
				{
					if (reader.NodeType.Equals(XmlNodeType.Text))
						newVal = System.Int32.Parse(reader.Value);
					else
						newVal = 0;
				}
				else if ("float".Equals(typeName))
				{
					if (reader.NodeType.Equals(XmlNodeType.Text))
						newVal = System.Single.Parse(reader.Value);
					else
						newVal = (float) 0.0;
				}
				else
					throw new System.ArgumentException(System.String.Format("unknown basic type '{0}'", typeName));
				
				results.Add(newVal);
			}
			
			
			// Moves to this item's end tag, or processObjectList would take it as the list's end
			// and stop early.
			while (!isEmpty && !reader.NodeType.Equals(XmlNodeType.EndElement))
			{
				if (!reader.Read())
					break;
			}
		}
		
		protected virtual bool IsBasicType(System.String aName)
		{
			// The name is compared trimmed and lower-cased.
			return aName != null && (" string bool int float ".Contains(aName.Trim().ToLower()));
		}
		
		/// <summary>
		/// Reads child elements until this object's end tag; each child sets one property.
		/// </summary>
		protected virtual void  processProperties(XmlReader reader, System.String typeName, IBeanWrapper wrapper, bool debugging)
		{
			// Reader is now at element start (<level1>, <age>, etc), read properties
			while (reader.Read())
			{
				// empty element, e.g., '<foo/>'
				if (isBeginAndEndElement(reader))
				{
					continue;
				}
				else if (reader.NodeType.Equals(XmlNodeType.EndElement))
				{
					// All properties have been read, parsing is done
					break;
				}
				// Found a property element, i.e., <name>Dr. Foo Bar III</name>
				else if (reader.NodeType.Equals(XmlNodeType.Element))
				{
					processProperty(reader, typeName, wrapper, debugging);
				}
			}
		}
		
		protected virtual void  processProperty(XmlReader reader, System.String typeName, IBeanWrapper wrapper, bool debugging)
		{
			// Name and format attribute must be read before Read moves past the start tag.
			System.String propertyName = reader.Name;
			System.String formatName = getFormatAttribute(reader);
			if (reader.Read())
			{
				// Only a text node sets the property; '<foo></foo>' sets nothing.
				if (reader.NodeType.Equals(XmlNodeType.Text))
				{
					// valid contained property...
					System.Object prop = getObjectOrText(typeName, propertyName, formatName, reader.Value);
					// Convert the inner text of the element into the XML property name
					wrapper.setProperty(propertyName, prop);
				}
				
				// Clean up closing tag for this property if present.
				while (!reader.NodeType.Equals(XmlNodeType.EndElement))
				{
					// Stops on this property's end tag, so processProperties does not take it as
					// the object's end.
					if (!reader.Read())
						break;
				}
			}
		}
		
		protected virtual bool isBeginAndEndElement(XmlReader reader)
		{
			return (reader.NodeType.Equals(XmlNodeType.Element) && reader.IsEmptyElement);
		}
	}
}
