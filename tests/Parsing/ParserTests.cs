/*
 * Checks the generic parsers that map text onto object properties by name. DefaultListParser uses
 * a NumberedFlatDataChunker to split numbered lines into records, and ObservationSetParser turns
 * one record into one observation per vital. XmlParser runs input through an XSLT and builds
 * objects from element names. Each parse property pairs a property name with an optional IFormat
 * that converts the text.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Xsl;
using veldania.med.garrolor.util;
using veldania.med.mdo;
using veldania.med.mdo.parsing;
using veldania.med.mdo.parsing.format;
using Xunit;

namespace Backend.Tests.Parsing
{
	public class ParserTests
	{
		/// <summary>
		/// A null format leaves the text unchanged.
		/// </summary>
		static ParseProperty property(string name, IFormat format)
		{
			ParseProperty p = new ParseProperty();
			p.PropertyName = name;
			p.Format = format;
			return p;
		}

		static NumberedSingleItemChunker line()
		{
			return new NumberedSingleItemChunker();
		}

		[Fact]
		public void DefaultListParserFillsObjectsFromNumberedLines()
		{
			DefaultListParser parser = new DefaultListParser();
			parser.TargetType = typeof(Appointment);
			parser.ParseProperties = new IParseProperty[] {
				property("Id", null), property("Timestamp", new MdoDateFormatter()), property("Title", null), property("Status", null) };
			NumberedSingleItemChunker piece = line();
			piece.PieceSeparator = ";";
			piece.PieceOfItem = 1;
			// Each line chunker handles the line with the same number. The fourth keeps only piece
			// 1 after splitting at ";", so "KEPT;by phone" gives "KEPT".
			parser.DataChunker = new NumberedFlatDataChunker(new ILineChunker[] { line(), line(), line(), piece }, "^");

			IList rows = (IList)parser.parse("1^A100\r\n2^3040812.1123\n3^PRIMARY CARE\n4^KEPT;by phone\n9^ignored\n1^A101\n3^DENTAL\n");
			Assert.Equal(2, rows.Count);
			Appointment first = (Appointment)rows[0];
			Assert.Equal("A100", first.Id);
			Assert.Equal("20040812.112300", first.Timestamp.ToString());
			Assert.Equal("KEPT", first.Status);
			Assert.Equal("DENTAL", ((Appointment)rows[1]).Title);
			Assert.Null(parser.parse("3^no record start\n"));

			DefaultListParser wrong = new DefaultListParser();
			wrong.TargetType = typeof(Appointment);
			// Property names are checked against TargetType as soon as ParseProperties is
			// assigned.
			Assert.Throws<ArgumentException>(() => wrong.ParseProperties = new IParseProperty[] { property("NoSuchProperty", null) });
		}

		[Fact]
		public void ObservationSetParserMakesOneObservationPerVital()
		{
			ObservationSetParser parser = new ObservationSetParser();
			parser.ParseProperties = new IParseProperty[] {
				property("timestamp", new MdoDateFormatter()), property("facility", null), property(VitalHelper.PULSE, null),
				property(VitalHelper.TEMPERATURE, null), property("units", null) };
			// The units line uses short input names. The map turns "t" into the temperature title,
			// so "t:F" attaches F to temperature, while "x:kg" matches no vital here.
			parser.InputNamePropertyMap = new Hashtable { { "t", VitalHelper.TEMPERATURE } };
			parser.DataChunker = new NumberedFlatDataChunker(new ILineChunker[] { line(), line(), line(), line(), line() }, "^");

			IList obs = (IList)parser.parse("1^3040812.1123\n2^ALBANY\n3^72\n4^98.6\n5^t:F,x:kg\n");
			// Only pulse and temperature become observations. Timestamp, facility and units are
			// copied onto each one, and pulse has no units entry, so its Units is null.
			Assert.Equal(2, obs.Count);
			IObservation temperature = (IObservation)obs[1];
			Assert.Equal(VitalHelper.TEMPERATURE, temperature.TypeTitle);
			Assert.Equal("ALBANY", temperature.Facility);
			Assert.Equal(new[] { "F" }, temperature.Units);
			Assert.Null(((IObservation)obs[0]).Units);
		}

		[Fact]
		public void XmlParserMapsXmlThroughAnXsltToObjects()
		{
			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load(System.Xml.XmlReader.Create(new StringReader(
				"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/allergies'><list>"
				+ "<xsl:for-each select='allergy'><veldania.med.mdo.AllergyRpt><Reactants><xsl:value-of select='@agent'/></Reactants>"
				+ "<Timestamp format='vista'><xsl:value-of select='@date'/></Timestamp><IsErrorEntry><xsl:value-of select='@error'/></IsErrorEntry>"
				+ "</veldania.med.mdo.AllergyRpt></xsl:for-each></list></xsl:template></xsl:stylesheet>")));
			XmlParser parser = new XmlParser();
			// The XSLT output names each object by full type name and each property by a child
			// element.
			parser.xslCompiledTransform = xslt;
			MdoDateFormatter vista = new MdoDateFormatter();
			vista.VistaDateTolerant = true;
			// The key "Timestamp:vista" ties this formatter to Timestamp elements with
			// format='vista'. Being tolerant, it reads both the VistA form and "1/2/2004".
			parser.addParseProperty("Timestamp:vista", vista);

			IList rows = (IList)parser.parse("<allergies><allergy agent='PENICILLIN' date='3040812.1123' error='false'/><allergy agent='LATEX' date='1/2/2004' error='true'/></allergies>");
			Assert.Equal(2, rows.Count);
			AllergyRpt penicillin = (AllergyRpt)rows[0];
			Assert.Equal("PENICILLIN", penicillin.Reactants);
			Assert.Equal("20040812.112300", penicillin.Timestamp.ToString());
			Assert.True(((AllergyRpt)rows[1]).IsErrorEntry);
			// Whitespace-only input gives an empty list, not null.
			Assert.Empty((IList)parser.parse("  "));
			// Without an XSLT, list and string elements map directly, and an empty string element
			// becomes "".
			Assert.Equal(new ArrayList { "a", "", "b" }, new XmlParser().parse("<list><string>a</string><string/><string>b</string></list>"));
			// An element naming an unknown type throws.
			Assert.ThrowsAny<Exception>(() => new XmlParser().parse("<list><no.such.Type/></list>"));
		}
	}
}
