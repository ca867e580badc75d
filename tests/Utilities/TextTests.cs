/*
 * Covers the text and crypto helpers. The tests parse caret-delimited VistA strings and compare
 * with nulls. They round-trip AES and RSA through the Base64 wrappers and show that a different
 * key fails. Template helpers format dates and XML-escape values, and string builders assemble
 * item lists, URL-encode them or encrypt them.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using veldania.med.garrolor.security;
using veldania.med.garrolor.text;
using Xunit;

namespace Backend.Tests.Utilities
{
	public class TextTests
	{
		[Fact]
		public void StringUtilsReadsVistaCaretStrings()
		{
			string row = "123^DOE,JOHN^^666001234^3010101";
			// Pieces count from 1, so piece 2 is the name and piece 3, between two adjacent
			// carets, is empty.
			Assert.Equal("DOE,JOHN", StringUtils.piece(row, StringUtils.CARET, 2));
			Assert.Equal("", StringUtils.piece(row, StringUtils.CARET, 3));
			// The row has 5 pieces, so piece 9 returns an empty string instead of throwing.
			Assert.Equal("", StringUtils.piece(row, StringUtils.CARET, 9));
			// Empty pieces are kept, the trailing one included: "a^^b^" gives 4 entries.
			Assert.Equal(new[] { "a", "", "b", "" }, StringUtils.split("a^^b^", '^'));
			Assert.Equal(new[] { "1^x", "2^y" }, StringUtils.splitLines("1^x\r\n2^y"));
			Assert.True(StringUtils.isNumeric("666001234"));
			Assert.False(StringUtils.isNumeric("666-00-1234"));
			Assert.True(StringUtils.equalsNullSafeIgnoreCase("Vista", "VISTA"));
			// The equals form treats null and "" as different, while the equivalent form treats
			// them as the same.
			Assert.False(StringUtils.equalsNullSafeIgnoreCase(null, ""));
			Assert.True(StringUtils.equivalentNullSafeIgnoreCase(null, ""));
			// Only trailing zeros after the point are removed: 12.500 becomes 12.5.
			Assert.Equal("12.5", StringUtils.removeTrailingZeros("12.500"));
			// An empty separator string throws ArgumentException.
			Assert.Throws<ArgumentException>(() => StringUtils.split("a^b", ""));
		}

		/// <summary>
		/// Builds an AES provider from a 16-character key and a fixed IV. Only the key varies
		/// between tests.
		/// </summary>
		static AesCryptoProvider aes(string key)
		{
			AesCryptoProvider p = new AesCryptoProvider();
			p.KeyString = key;
			p.IvString = "abcdefghijklmnop";
			return p;
		}

		[Fact]
		public void AesAndRsaRoundTripThroughTheBase64Wrappers()
		{
			Base64CryptoProviderWrapper wrapper = new Base64CryptoProviderWrapper(aes("0123456789abcdef"));
			string encrypted = wrapper.encryptToBase64("666001234");
			Assert.NotEqual("666001234", encrypted);
			Assert.Equal("666001234", wrapper.decryptFromBase64(encrypted));

			// The rewrapper set as a client wrapper wraps the AES wrapper and must still
			// round-trip.
			Base64CryptoProviderRewrapper rewrapper = new Base64CryptoProviderRewrapper();
			rewrapper.Base64CryptoProvider = wrapper;
			rewrapper.IsClientWrapper = true;
			Assert.Equal("DOE,JOHN", rewrapper.decryptFromBase64(rewrapper.encryptToBase64("DOE,JOHN")));

			// A new 1024-bit key pair, private part included, is written to the base directory
			// under the same relative name the provider is given.
			File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rsa-key.xml"), new RSACryptoServiceProvider(1024).ToXmlString(true));
			RsaCryptoProvider rsa = new RsaCryptoProvider();
			rsa.KeyFile = "rsa-key.xml";
			Base64CryptoProviderWrapper rsaWrapper = new Base64CryptoProviderWrapper(rsa);
			Assert.Equal("verify code", rsaWrapper.decryptFromBase64(rsaWrapper.encryptToBase64("verify code")));
		}

		[Fact]
		public void AWrongKeyDoesNotDecrypt()
		{
			string encrypted = new Base64CryptoProviderWrapper(aes("0123456789abcdef")).encryptToBase64("666001234");
			// Decrypting with a different key throws a CryptographicException or a subclass.
			Assert.ThrowsAny<CryptographicException>(() => new Base64CryptoProviderWrapper(aes("fedcba9876543210")).decryptFromBase64(encrypted));

			RsaCryptoProvider rsa = new RsaCryptoProvider();
			rsa.Keys = new RSACryptoServiceProvider(1024).ToXmlString(true);
			rsa.RsaPadding = true;
			RsaCryptoProvider other = new RsaCryptoProvider();
			other.Keys = new RSACryptoServiceProvider(1024).ToXmlString(true);
			other.RsaPadding = true;
			byte[] bytes = rsa.encrypt("verify code");
			// Two providers with separate key pairs: bytes encrypted under one cannot be decrypted
			// by the other.
			Assert.ThrowsAny<CryptographicException>(() => other.decrypt(bytes));
		}

		static IDictionary dateFormats()
		{
			IDictionary formats = new Hashtable();
			// Formats are keyed by the value's type name, so DateTime values print as yyyyMMdd.
			formats["System.DateTime"] = new DateTimeFormat("yyyyMMdd");
			return formats;
		}

		[Fact]
		public void TemplateHelpersFormatAndEscapeTheirItems()
		{
			SimpleTemplateHelper simple = new SimpleTemplateHelper(dateFormats());
			// The simple helper inserts values as they are, so <DOE> stays unescaped.
			Assert.Equal("20040102 for <DOE>", simple.getString("{0} for {1}", new object[] { new DateTime(2004, 1, 2), "<DOE>" }));

			XmlTemplateHelper xml = new XmlTemplateHelper(dateFormats());
			// The XML helper escapes the apostrophe, ampersand and angle brackets in the inserted
			// value but not in the template's own markup. unescapeXml reverses this.
			Assert.Equal("<p d=\"20040102\">O&apos;BRIEN &amp; &lt;SON&gt;</p>",
				xml.getString("<p d=\"{0}\">{1}</p>", new object[] { new DateTime(2004, 1, 2), "O'BRIEN & <SON>" }));
			Assert.Equal("O'BRIEN & <SON>", XmlTemplateHelper.unescapeXml("O&apos;BRIEN &amp; &lt;SON&gt;"));
		}

		[Fact]
		public void StringBuildersAppendTheirItems()
		{
			DefaultStringBuilder builder = new DefaultStringBuilder();
			builder.TemplateHelper = new SimpleTemplateHelper();
			// The items mix format strings and a nested builder: "patient={0}" gives 100, "&site="
			// is literal, and "{1}" gives 506.
			builder.ItemList = new object[] { "patient={0}", new OneStringBuilder("&site="), "{1}" };
			StringBuilder sb = new StringBuilder();
			builder.buildString(sb, new object[] { "100", "506" });
			Assert.Equal("patient=100&site=506", sb.ToString());

			UrlEncodeStringBuilder url = new UrlEncodeStringBuilder();
			url.ItemList = new object[] { "DOE,JOHN & SON" };
			sb = new StringBuilder();
			url.buildString(sb);
			// Comma becomes %2c in lower case, spaces become + and & becomes %26.
			Assert.Equal("DOE%2cJOHN+%26+SON", sb.ToString());

			EncryptAndEncode64StringBuilder encrypting = new EncryptAndEncode64StringBuilder();
			encrypting.CryptoProvider = aes("0123456789abcdef");
			encrypting.ItemList = new object[] { "666001234" };
			sb = new StringBuilder();
			encrypting.buildString(sb);
			// The output is Base64 of the AES ciphertext, since the Base64 wrapper with the same
			// key decrypts it.
			Assert.Equal("666001234", new Base64CryptoProviderWrapper(aes("0123456789abcdef")).decryptFromBase64(sb.ToString()));
		}
	}
}
