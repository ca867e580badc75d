using System;
using veldania.med.garrolor.security;
using veldania.med.garrolor.text;

namespace Example
{
	/// <summary>
	/// The start of the back end: runs its main flow once against the stand-ins and prints what came back.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			string patientRow = "100^DOE,JOHN^666001234^3040102";
			Console.WriteLine("patient " + StringUtils.piece(patientRow, StringUtils.CARET, 2)
				+ ", national id " + StringUtils.piece(patientRow, StringUtils.CARET, 3));

			AesCryptoProvider aes = new AesCryptoProvider();
			aes.KeyString = "0123456789abcdef";
			aes.IvString = "abcdefghijklmnop";
			IBase64CryptoProvider crypto = new Base64CryptoProviderWrapper(aes);
			string encrypted = crypto.encryptToBase64(StringUtils.piece(patientRow, StringUtils.CARET, 3));
			Console.WriteLine("encrypted national id " + encrypted + " decrypts to " + crypto.decryptFromBase64(encrypted));
			return 0;
		}
	}
}
