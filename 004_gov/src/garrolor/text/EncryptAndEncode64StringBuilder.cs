/*
 * Builds a string from its item list the way DefaultStringBuilder does. It then encrypts the whole
 * built text with the configured crypto provider and appends the result as Base64. CryptoProvider
 * must be set before building.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using veldania.med.garrolor.util;
using veldania.med.garrolor.security;

namespace veldania.med.garrolor.text
{
	/// <summary>
	/// Summary description for EncryptAndEncode64StringBuilder.
	/// </summary>
	public class EncryptAndEncode64StringBuilder : DefaultStringBuilder
	{
		public EncryptAndEncode64StringBuilder()
			:base()
		{
		}
		public override string getString(StringBuilder str) {
			// This is called once per buildString with all items already joined, so the output is
			// one Base64 block, not one block per item.
			return Convert.ToBase64String(cryptoProv.encrypt(str.ToString()));
		}
		public virtual ICryptoProvider CryptoProvider {
			get { return cryptoProv;}
			set { cryptoProv=value;}
		}
		protected ICryptoProvider cryptoProv;
	}
}
