// Replacement for StringTemplate 3's Antlr.StringTemplate.StringTemplate (not served here): a thin adapter over a
// template of the served Domemtech.StringTemplate4, with the members the code calls.
using System.Collections.Generic;
using System.Text;
using Antlr4.StringTemplate;

namespace Antlr.StringTemplate
{
	public class StringTemplate
	{
		protected Template template;

		public StringTemplate(Template template)
		{
			this.template = template;
		}

		/// <summary>Adds a value to the attribute; strings are wrapped so that only they reach a string renderer.</summary>
		public virtual void SetAttribute(string name, object value)
		{
			template.Add(name, StringTemplateGroup.wrap(value));
		}

		/// <summary>Renders the template.</summary>
		public override string ToString()
		{
			return template.Render();
		}

		/// <summary>The template's name and attributes, for logs.</summary>
		public virtual string ToDebugString()
		{
			StringBuilder sb = new StringBuilder(template.Name);
			sb.Append(" {");
			IDictionary<string, object> attributes = template.GetAttributes();
			if (attributes != null)
			{
				foreach (KeyValuePair<string, object> entry in attributes)
				{
					sb.Append(" ").Append(entry.Key).Append("=").Append(entry.Value);
				}
			}
			return sb.Append(" }").ToString();
		}
	}
}
