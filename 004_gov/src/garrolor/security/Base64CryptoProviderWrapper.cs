/*
 * Adapts an ICryptoProvider to IBase64CryptoProvider. The byte methods pass straight through,
 * while the Base64 methods encode the encrypted bytes as Base64 text, or decode Base64 text to
 * bytes before decrypting. The provider must be set, through the constructor or CryptoProvider,
 * before use.
 */
using System;
using System.Security.Cryptography;
using veldania.med.garrolor.security;
using System.Web;

namespace veldania.med.garrolor.security {
	/// <summary>
	/// Summary description for Base64CryptoProviderWrapper.
	/// </summary>
	public class Base64CryptoProviderWrapper : IBase64CryptoProvider{
		private ICryptoProvider provider;

		public Base64CryptoProviderWrapper() {
		}

		public Base64CryptoProviderWrapper(ICryptoProvider prov) {
			this.CryptoProvider = prov;
		}

		public virtual string decrypt(byte[] encryptedBytes) {
			return provider.decrypt(encryptedBytes);
		}

		public virtual string decryptFromBase64(string encryptedBytes) {
			return this.decrypt(Convert.FromBase64String(encryptedBytes));
		}

		public virtual byte[] encrypt(string asciiText) {
			return provider.encrypt(asciiText);
		}

		public virtual string encryptToBase64(string asciiText) {
            return Convert.ToBase64String(this.encrypt(asciiText));
		}

		public virtual ICryptoProvider CryptoProvider {
			set { this.provider = value; }
		}
	}
}
