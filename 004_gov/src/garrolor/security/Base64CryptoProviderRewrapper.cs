/*
 * Wraps another IBase64CryptoProvider and adds a Base64 layer on one side of it, chosen by
 * IsClientWrapper. As a client wrapper it Base64-encodes plain text before handing it to the inner
 * provider and decodes after decrypting, so callers deal only in plain text. Otherwise it expects
 * Base64 input, decodes it to text before encrypting, and re-encodes decrypted text as Base64.
 * Base64CryptoProvider must be set before any call.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using veldania.med.garrolor.security;

namespace veldania.med.garrolor.security {
	/// <summary>
	/// Summary description for Base64CryptoProviderRewrapper.
	/// </summary>
	public class Base64CryptoProviderRewrapper :IBase64CryptoProvider {
		protected bool _isClientWrapper;
		protected IBase64CryptoProvider _cryptoProvider;
		protected Encoding _encoding = Encoding.ASCII;
		public Base64CryptoProviderRewrapper() {
		}
		public virtual bool IsClientWrapper {
			get { return _isClientWrapper; }
			set { 
				_isClientWrapper = value; 
			}
		}
		public virtual IBase64CryptoProvider Base64CryptoProvider {
			get { return _cryptoProvider; }
			set { _cryptoProvider = value; }
		}
		public virtual Encoding WrapperEncoding {
			get { return _encoding; }
			set { _encoding = value; }
		}

		public virtual string decryptFromBase64(string encryptedBytes) {
			// As a client wrapper with ASCII, inner output "aGk=" is decoded and returned as "hi".
			if (IsClientWrapper) {
				return WrapperEncoding.GetString(Convert.FromBase64String(Base64CryptoProvider.decryptFromBase64(encryptedBytes)));
			}
			else {
				 return Convert.ToBase64String(WrapperEncoding.GetBytes(Base64CryptoProvider.decryptFromBase64(encryptedBytes)));
			}
		}

		public virtual string encryptToBase64(string asciiText) {
			if (IsClientWrapper) {
				// As a client wrapper with ASCII, "hi" reaches the inner provider as "aGk="; in
				// the other mode, input that is not valid Base64 throws FormatException.
				return Base64CryptoProvider.encryptToBase64(Convert.ToBase64String(WrapperEncoding.GetBytes(asciiText)));
			}
			else {
				 return Base64CryptoProvider.encryptToBase64(WrapperEncoding.GetString(Convert.FromBase64String(asciiText)));
			}
		}

		public virtual string decrypt(byte[] encryptedBytes) {
			if (IsClientWrapper) {
				return WrapperEncoding.GetString(Convert.FromBase64String(Base64CryptoProvider.decrypt(encryptedBytes)));
			}
			else {
				return Convert.ToBase64String(WrapperEncoding.GetBytes(Base64CryptoProvider.decrypt(encryptedBytes)));
			}
		}

		public virtual byte[] encrypt(string asciiText) {
			if (IsClientWrapper) {
				return Base64CryptoProvider.encrypt(Convert.ToBase64String(WrapperEncoding.GetBytes(asciiText)));
			}
			else {
				return Base64CryptoProvider.encrypt(WrapperEncoding.GetString(Convert.FromBase64String(asciiText)));
			}
		}

	}
}
