/*
 * Checks that StringTemplateFactory builds template groups from a directory or from a group file.
 * In the directory group, string values pass through an SQL renderer that doubles quotes, and
 * dates through a formatting renderer, property values included. The group file must define a
 * final template, or the factory throws.
 */
using System;
using System.Collections;
using System.IO;
using Antlr.StringTemplate;
using veldania.med.garrolor.templates;
using Xunit;

namespace Backend.Tests.Utilities
{
	public class TemplateTests
	{
		static string tempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "st-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		static IDictionary renderers()
		{
			// Renderers are keyed once by type name and once by Type, so the factory must accept
			// both key forms.
			IDictionary map = new Hashtable();
			map["System.String"] = new SqlStringRenderer();
			map[typeof(DateTime)] = new DateTimeRenderer("yyyy-MM-dd HH:mm");
			return map;
		}

		public class Row
		{
			/// <summary>
			/// The apostrophe shows that renderers also apply to properties read from an object.
			/// </summary>
			public string Name { get { return "O'Hara"; } }
		}

		[Fact]
		public void DirectoryGroupRendersSqlWithTheRenderers()
		{
			string dir = tempDir();
			// x is never set, so the $if(x)$ part renders nothing.
			File.WriteAllText(Path.Combine(dir, "select.st"), "select * from t where name='$name$' and d='$d$' and n='$row.Name$'$if(x)$ and x$endif$");
			StringTemplateFactory factory = new StringTemplateFactory();
			factory.GroupName = "sql";
			factory.TemplatePath = dir;
			factory.Renderers = renderers();
			StringTemplateGroup group = (StringTemplateGroup)factory.GetObject();
			// GetObject returns the same group on a second call.
			Assert.Same(group, factory.GetObject());

			StringTemplate template = group.GetInstanceOf("select");
			template.SetAttribute("name", "O'Brien");
			template.SetAttribute("d", new DateTime(2004, 1, 2, 9, 5, 0));
			template.SetAttribute("row", new Row());
			// O'Brien becomes O''Brien, and 9:05 on 2 January 2004 becomes 2004-01-02 09:05.
			Assert.Equal("select * from t where name='O''Brien' and d='2004-01-02 09:05' and n='O''Hara'", template.ToString());
		}

		[Fact]
		public void GroupFileNeedsItsFinalTemplate()
		{
			string dir = tempDir();
			File.WriteAllText(Path.Combine(dir, "good.stg"), "group good;\nfinal() ::= \"end\"\nhello(name) ::= \"hello $name$\"\n");
			File.WriteAllText(Path.Combine(dir, "bad.stg"), "group bad;\nhello(name) ::= \"hello $name$\"\n");
			StringTemplateFactory factory = new StringTemplateFactory();
			factory.GroupFileName = Path.Combine(dir, "good.stg");
			StringTemplate template = ((StringTemplateGroup)factory.GetObject()).GetInstanceOf("hello");
			template.SetAttribute("name", "DOE");
			Assert.Equal("hello DOE", template.ToString());

			StringTemplateFactory bad = new StringTemplateFactory();
			bad.GroupFileName = Path.Combine(dir, "bad.stg");
			// bad.stg lacks final(), so building the group throws ArgumentException.
			Assert.Throws<ArgumentException>(() => bad.GetObject());
		}
	}
}
