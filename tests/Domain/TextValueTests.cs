/*
 * Checks value types that keep their source text next to a parsed value, and VitalHelper's mapping
 * between VistA vital names, type titles and value types. It also checks field formats that parse
 * text into objects and write it back. When parsing fails, these types report IsValid false and
 * keep the original text instead of throwing.
 */
using veldania.med.mdo;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using veldania.med.mdo.text;
using Xunit;

namespace Backend.Tests.Domain
{
	public class TextValueTests
	{
		[Fact]
		public void TextBackedValuesParseTheirText()
		{
			DoubleText weight = new DoubleText("182.50");
			Assert.True(weight.IsValid);
			Assert.Equal(182.5, weight.Double);
			// The second argument sets the number of decimal places, so 182.456 rounds to 182.46.
			Assert.Equal("182.46", new DoubleText("182.456", 2).Text);
			DoubleText bad = new DoubleText("unavailable");
			Assert.False(bad.IsValid);
			Assert.Equal("unavailable", bad.Text);
			Assert.Equal(72, new IntegerText("72").Integer);
			// A decimal is not valid integer text.
			Assert.False(new IntegerText("7.5").IsValid);

			BloodPressureText bp = new BloodPressureText("120/80");
			Assert.Equal(120, bp.Systolic);
			Assert.Equal(80, bp.Diastolic);
			Assert.True(new MutableTextSource("any text").IsValid);

			PersonNameText name = new PersonNameText("DOE,JOHN Q");
			Assert.True(name.IsValid);
			Assert.Equal("DOE", name.LastName);
			Assert.Equal("DOE,JOHN Q", name.Text);
			// A name with no comma does not parse, but its text is kept.
			PersonNameText unparsed = new PersonNameText("JOHN");
			Assert.False(unparsed.IsValid);
			Assert.Equal("JOHN", unparsed.Text);
		}

		[Fact]
		public void VitalHelperTypesVistaVitals()
		{
			Assert.Equal(VitalHelper.BLOOD_PRESSURE, VitalHelper.GetTypeTitleFromVistaName("Blood Pressure"));
			Assert.Equal(VitalHelper.MESSAGE, VitalHelper.GetTypeTitleFromVistaName("MESSAGE"));
			// The MESSAGE vital maps to value type "str".
			Assert.Equal("str", VitalHelper.GetVitalTypeNameFromPropertyName(VitalHelper.GetTypeTitleFromVistaName("MESSAGE")));
			// A name it does not know is upper-cased and returned as the title.
			Assert.Equal("UNKNOWN VITAL", VitalHelper.GetTypeTitleFromVistaName("unknown vital"));
			ObValue pulse = VitalHelper.GetVitalValueFromTypeTitle(VitalHelper.PULSE, "72");
			Assert.Equal(ObValue.INT_TYPE, pulse.ValueType);
			Assert.True(pulse.IsValid);
			Assert.False(VitalHelper.GetVitalValueFromTypeTitle(VitalHelper.PULSE, "seventy").IsValid);
		}

		[Fact]
		public void FieldFormatsParseAndFormat()
		{
			DefaultPersonNameFormat names = new DefaultPersonNameFormat();
			// Spaces around commas are dropped, and formatText rebuilds the compact "LAST,FIRST
			// MIDDLE,SUFFIX" form.
			IPersonName name = (IPersonName)names.parse("DOE, JOHN QUINCY ,JR");
			Assert.Equal("QUINCY", name.MiddleNames[0]);
			Assert.Equal("DOE,JOHN QUINCY,JR", names.formatText(name));

			USNationalIdFormat ssn = new USNationalIdFormat();
			Assert.Equal("666-00-1234", ssn.formatText(ssn.parse("666001234")));
			// The sensitive marker is matched regardless of case and written back in upper case.
			Assert.Equal("*SENSITIVE*", ssn.formatText(ssn.parse("*Sensitive*")));

			Assert.Equal(true, new BoolFormatter().parse("True"));
			Assert.Equal(false, new BoolFormatter().parse("f"));
			Assert.Null(new BoolFormatter().parse("yes"));
			// The constructor argument is the value returned for null input, while text read as
			// neither true nor false gives null.
			Assert.Equal(true, new BoolFormatter(true).parse(null));

			// The text holds a semicolon-separated id, signature and name, and formatText writes
			// only the name.
			IAuthor author = (IAuthor)new AuthorFormatter().parse("983;JD;DOE,JANE");
			Assert.Equal("983", author.Id);
			Assert.Equal("JD", author.Signature);
			Assert.Equal("DOE,JANE", new AuthorFormatter().formatText(author));
			// Text with no semicolons is trimmed and taken as the name.
			Assert.Equal("FREE TEXT", ((IAuthor)new AuthorFormatter().parse(" FREE TEXT ")).Name);

			SiteIdentifiableArrayFormat ids = new SiteIdentifiableArrayFormat();
			// Pairs are separated by underscores, and each pair splits at the dash into site id
			// and id.
			ISiteIdentifiable[] parsed = (ISiteIdentifiable[])ids.parse("506-100_200-7");
			Assert.Equal("200", parsed[1].SiteId);
			Assert.Equal("7", parsed[1].Id);
			Assert.Equal("506-100_200-7", ids.formatText(parsed));

			Assert.Equal("120/80", new BloodPressureTextFormat().formatText(new BloodPressureTextFormat().parse("120/80")));
			Assert.Equal("RX123", new RxNumberTextFormat().formatText(new RxNumberTextFormat().parse("RX123")));
		}
	}
}
