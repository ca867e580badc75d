/*
 * Encrypts and decrypts strings with RSA, using a key in the XML key format. The key is given
 * directly through Keys or read through KeyFile from a file under the application base directory.
 * A new RSACryptoServiceProvider is built from that XML on every call. Strings pass through a
 * configurable Encoding, ASCII by default. RsaPadding selects OAEP padding when true and PKCS#1
 * v1.5 when false.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using System.IO;

using log4net;
namespace veldania.med.garrolor.security {
	/// <summary>
	/// Summary description for RsaCryptoProvider;
	/// </summary>
	public class RsaCryptoProvider : ICryptoProvider {
		public RsaCryptoProvider() {
			logger = LogManager.GetLogger(typeof(RsaCryptoProvider));
		}
		public virtual string decrypt(byte[] encryptedBytes) {
			return anEncoding.GetString(getRsa(logger.IsDebugEnabled).Decrypt(encryptedBytes, rsaPadded));
		}

		public virtual byte[] encrypt(string asciiText) {
			bool isDebugging = logger.IsDebugEnabled;
			RSACryptoServiceProvider aRsa = getRsa(isDebugging);
			return aRsa.Encrypt(anEncoding.GetBytes(asciiText), rsaPadded);
		}
		protected virtual RSACryptoServiceProvider getRsa(bool isDebugging) {
            if (isDebugging)
            {
                logger.Debug("loading keys");
            }

			RSACryptoServiceProvider aRsa = new RSACryptoServiceProvider();
			// Decrypting needs the private key parameters in the XML; a key with only the public
			// part can still encrypt.
			aRsa.FromXmlString(key_s);
			return aRsa;
		}

		#region accessors
		public virtual System.Text.Encoding Encoding {
			set { this.anEncoding = value; }
		}

		public virtual string KeyFile {
			set {
				bool isDebugEnabled = logger.IsDebugEnabled;
				string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value);
				if (isDebugEnabled) { logger.Debug("key file: " + fileName); }
				try {
					// Relative names resolve against the base directory. A read failure is logged
					// and rethrown, so a bad path fails at the moment the property is set.
					key_s = new StreamReader(fileName).ReadToEnd();
					if (isDebugEnabled) logger.Debug("key file loaded from " + fileName);
				} 
				catch(Exception ex) {
					string msg = "could not load key file at " + fileName;
					logger.Error(msg, ex);
					throw ex;
				}
			}
		}
		public virtual string Keys {
			set { this.key_s = value; }
		}

		public virtual bool RsaPadding {
			set { this.rsaPadded = value; }
		}
		#endregion

		#region member vars
		protected System.Text.Encoding anEncoding = System.Text.Encoding.ASCII;
		protected string key_s;
		protected ILog logger;
		protected bool rsaPadded;
		#endregion
	}
}
