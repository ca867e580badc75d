// Replacement for StringTemplate 3's Antlr.StringTemplate.StringTemplateGroup (not served here): a thin adapter over
// the served Domemtech.StringTemplate4, with $...$ delimiters, for a directory of .st files or a group file.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Antlr4.StringTemplate;
using Antlr4.StringTemplate.Misc;

namespace Antlr.StringTemplate
{
	public class StringTemplateGroup
	{
		protected TemplateGroup group;

		/// <summary>A group of the raw .st files in rootDir; a file's name is its template's name.</summary>
		public StringTemplateGroup(string name, string rootDir)
		{
			if (!Directory.Exists(rootDir))
			{
				throw new ArgumentException("no template directory " + rootDir + " for group " + name);
			}
			setup(new TemplateRawGroupDirectory(rootDir, '$', '$'));
		}

		/// <summary>A group read from group-file text; errors go to the listener.</summary>
		public StringTemplateGroup(TextReader reader, IStringTemplateErrorListener errors)
		{
			TemplateGroup g = new TemplateGroupString("group", reader.ReadToEnd(), '$', '$');
			g.Listener = new ListenerBridge(errors);
			setup(g);
			g.Load();
		}

		protected virtual void setup(TemplateGroup g)
		{
			group = g;
			group.RegisterModelAdaptor(typeof(object), new WrappingAdaptor());
		}

		/// <summary>A new instance of the named template; throws when the group has none.</summary>
		public virtual StringTemplate GetInstanceOf(string name)
		{
			Template template = group.GetInstanceOf(name);
			if (template == null)
			{
				throw new ArgumentException("Can't find template " + name);
			}
			return new StringTemplate(template);
		}

		public virtual bool IsDefined(string name)
		{
			return group.IsDefined(name);
		}

		public virtual bool IsDefinedInThisGroup(string name)
		{
			// This makes the same test as IsDefined, imported groups included. StringTemplate 3
			// checks only this group's own templates here.
			return group.IsDefined(name);
		}

		/// <summary>Renderers by attribute type; the one for string renders only string attribute values.</summary>
		public virtual IDictionary AttributeRenderers
		{
			set
			{
				foreach (DictionaryEntry entry in value)
				{
					Type type = (Type)entry.Key;
					group.RegisterRenderer(type == typeof(string) ? typeof(Text) : type, new RendererBridge((IAttributeRenderer)entry.Value));
				}
			}
		}

		internal static object wrap(object value)
		{
			return value is string ? new Text((string)value) : value;
		}

		/// <summary>A string value: ST4 would also hand the template's literal text to a renderer for string.</summary>
		private class Text
		{
			private readonly string text;

			public Text(string text)
			{
				this.text = text;
			}

			public override string ToString()
			{
				return text;
			}
		}

		private class WrappingAdaptor : ObjectModelAdaptor
		{
			public override object GetProperty(Interpreter interpreter, TemplateFrame frame, object o, object property, string propertyName)
			{
				return wrap(base.GetProperty(interpreter, frame, o, property, propertyName));
			}
		}

		private class RendererBridge : Antlr4.StringTemplate.IAttributeRenderer
		{
			private readonly IAttributeRenderer renderer;

			public RendererBridge(IAttributeRenderer renderer)
			{
				this.renderer = renderer;
			}

			public string ToString(object obj, string formatString, CultureInfo culture)
			{
				object value = obj is Text ? obj.ToString() : obj;
				return formatString == null ? renderer.ToString(value) : renderer.ToString(value, formatString);
			}
		}

		private class ListenerBridge : ITemplateErrorListener
		{
			private readonly IStringTemplateErrorListener listener;

			public ListenerBridge(IStringTemplateErrorListener listener)
			{
				this.listener = listener;
			}

			public void CompiletimeError(TemplateMessage msg) { listener.Error(msg.ToString(), msg.Cause); }
			public void RuntimeError(TemplateMessage msg) { listener.Error(msg.ToString(), msg.Cause); }
			public void IOError(TemplateMessage msg) { listener.Error(msg.ToString(), msg.Cause); }
			public void InternalError(TemplateMessage msg) { listener.Error(msg.ToString(), msg.Cause); }
		}
	}
}
