/*
 * Exercises XML helpers. One test compiles a stylesheet through the factory, runs it with an
 * extension object and checks how a bare file name resolves. The other builds a namespace manager
 * from a list.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using veldania.med.garrolor.format;
using veldania.med.garrolor.spring;
using veldania.med.garrolor.xml;
using Xunit;

namespace Backend.Tests.Utilities
{
	public class XmlTests
	{
		/// <summary>
		/// Bound to urn:upper, so the stylesheet's u:up call reaches this method for each name.
		/// </summary>
		public class Upper
		{
			public string up(string s) { return s.ToUpper(); }
		}

		[Fact]
		public void Xml2TextFormatRunsAnXsltFromTheFactory()
		{
			// Written beside the test assemblies because the factory gets a "~/" path, and the
			// bare name must resolve back to this full path.
			string xslt = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "names-" + Guid.NewGuid().ToString("N") + ".xsl");
			File.WriteAllText(xslt, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:u='urn:upper'>"
				+ "<xsl:output method='text'/><xsl:template match='/'><xsl:for-each select='//name'>"
				+ "<xsl:value-of select='u:up(.)'/>;</xsl:for-each></xsl:template></xsl:stylesheet>");
			XslCompiledTransformFactory factory = new XslCompiledTransformFactory();
			factory.FileInfo = "~/" + Path.GetFileName(xslt);
			Xml2TextFormat format = new Xml2TextFormat();
			format.XslCompiledTransform = (XslCompiledTransform)factory.GetObject();
			format.TextOutput = true;
			format.XsltExtensions = new IXsltExtension[] { new XsltExtension("urn:upper", new Upper()) };
			// Each name is uppercased and followed by ';', giving "DOE;ROE;".
			Assert.Equal("DOE;ROE;", format.parse("<p><name>doe</name><name>roe</name></p>"));
			Assert.Equal(xslt, SpringFileNameResolver.ResolveResourceName(Path.GetFileName(xslt)));
		}

		[Fact]
		public void NamespaceManagerTakesOneDefaultNamespace()
		{
			// The entry without a prefix becomes the default namespace. A second entry without a
			// prefix makes the call throw.
			XmlNamespaceManager manager = XmlNamespaceManagerFactory.getNamespaceManagerFromList(
				new ArrayList { new XmlNamespace("urn:hl7-org:v3", "hl7"), new XmlNamespace("urn:default") });
			Assert.Equal("urn:hl7-org:v3", manager.LookupNamespace("hl7"));
			Assert.Equal("urn:default", manager.DefaultNamespace);
			Assert.ThrowsAny<Exception>(() => XmlNamespaceManagerFactory.getNamespaceManagerFromList(
				new ArrayList { new XmlNamespace("urn:a"), new XmlNamespace("urn:b") }));
		}
	}
}
