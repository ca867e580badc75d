/*
 * Encrypts strings to bytes and decrypts bytes back to strings with a RijndaelManaged cipher. The
 * cipher is built fresh on each call from the stored key, IV, sizes, mode and padding. Strings are
 * converted through a configurable Encoding, ASCII by default. Key and IV can be set as raw bytes,
 * Base64 text or encoded strings, and must be set before encrypt or decrypt, with lengths that
 * match KeySize and BlockSize in bits. Defaults are a 128-bit block and key, CBC mode and PKCS7
 * padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

using log4net;

namespace veldania.med.garrolor.security {
	/// <summary>
	/// Summary description for AesCryptoProvider;
	/// </summary>
	public class AesCryptoProvider : ICryptoProvider {
		public AesCryptoProvider() {
			logger=LogManager.GetLogger(this.GetType());
			anEncoding = Encoding.ASCII; //default encoding
		}

		#region ICryptoProvider Members

		public virtual string decrypt(byte[] encryptedBytes) {
			SymmetricAlgorithm enc = getAes();
			bool isDebugging = logger.IsDebugEnabled;
			if (isDebugging) logger.Debug("decrypting " + getByteString(encryptedBytes));
			ICryptoTransform aTrans = enc.CreateDecryptor();
			byte[] bytes;
			// TransformFinalBlock processes the whole buffer in one call, so padding is removed
			// and checked here, and a mismatched key, IV or padding mode typically throws at this
			// point.
			bytes= aTrans.TransformFinalBlock(encryptedBytes,0,encryptedBytes.Length);
			if (isDebugging) logger.Debug("decrypted bytes:" + bytes.Length);
			string result = anEncoding.GetString(bytes);
			if (isDebugging) logger.Debug("decrypted string length is " + result.Length);
			return result;
		}
		public virtual byte[] encrypt(string asciiText) {
			SymmetricAlgorithm enc = getAes();		
			bool isDebugging = logger.IsDebugEnabled;
			byte[] bytes, bytes2;
			if (isDebugging) logger.Debug("getting bytes using " + anEncoding);
			// With the default ASCII encoding, characters outside 0-127 become '?' before
			// encryption and cannot be recovered after decryption.
			bytes = anEncoding.GetBytes(asciiText);
			if (isDebugging) logger.Debug("encrypting " + bytes.Length + " bytes");
			ICryptoTransform aTrans = enc.CreateEncryptor();
			bytes2=aTrans.TransformFinalBlock(bytes,0, bytes.Length);
			if (isDebugging) logger.Debug("encrypted string is now " + getByteString(bytes2));
			return bytes2;
		}
		#endregion
		public virtual string CipherModeString {
			// Parses the mode name case-insensitively, so "cbc" works; an unknown name makes
			// Enum.Parse throw ArgumentException.
			set { CipherMode = (CipherMode)Enum.Parse(typeof(CipherMode),value,true); }
		}
		public virtual CipherMode CipherMode {
			set { _cipherMode = value; }
		}
		public virtual PaddingMode PaddingMode {
			set { _paddingMode = value; }
		}
		public virtual string PaddingModeString {
			set { PaddingMode = (PaddingMode)Enum.Parse(typeof(PaddingMode),value,true); }
		}
		protected virtual SymmetricAlgorithm getAes() {
			if (logger.IsDebugEnabled) logger.Debug("creating RijndaelManaged with\n" + 
														   "block size=" + aBlockSize + "\n" +
														   "key size=" + aKeySize + "\n" +
														   "mode=" + _cipherMode + "\n" +
														   "padding=" + _paddingMode);
			RijndaelManaged aRij = new RijndaelManaged();
			// Sizes are set before Key and IV because changing KeySize or BlockSize discards the
			// current key or IV, and a Key or IV whose length the algorithm does not accept
			// throws.
			aRij.BlockSize = aBlockSize;
			aRij.KeySize = aKeySize;
			aRij.Mode = _cipherMode;
			aRij.Padding = _paddingMode;
			aRij.Key = _key;
			aRij.IV = _iv;
			return aRij;
		}
		/// <summary>
		/// Debug-only dump of bytes as decimal values, each followed by a space; for example {1,
		/// 255} gives "1 255 ". Null or empty input gives an empty string.
		/// </summary>
		protected static string getByteString(byte[] bytes) {
			if (bytes==null || bytes.Length<1) return "";
			StringBuilder result = new StringBuilder();
			for (int i=0 ; i<bytes.Length; i++) {
				result.Append((int)bytes[i]);
				result.Append(' ');
			}
			return result.ToString();
		}

		#region accessors
		public virtual string Base64IV {
			set { this._iv = Convert.FromBase64String(value); }
		}
		public virtual string Base64Key {
			set { this._key = Convert.FromBase64String(value); }
		}
		public virtual int BlockSize {
			set { this.aBlockSize = value; }
		}
		public virtual Encoding Encoding {
			set { this.anEncoding = value; }
		}
		public virtual byte[] Iv {
			set { this._iv = value; }
		}
		public virtual byte[] Key {
			set { this._key = value; }
		}
		public virtual int KeySize {
			set { this.aKeySize = value;}
		}
		/// <summary>
		/// KeyString and IvString use the current Encoding in both directions, so Encoding must be
		/// set before them. Under ASCII each character maps to one byte, so a 16-character string
		/// gives a 128-bit value.
		/// </summary>
		public virtual string KeyString {
			get {
				return anEncoding.GetString(_key);
			}
			set {
				_key = anEncoding.GetBytes(value);
			}
		}
		public virtual string IvString {
			get {
				return this.anEncoding.GetString(_iv);
			}
			set {
				_iv = anEncoding.GetBytes(value);
			}
		}
		protected byte[]_iv;
		protected byte[] _key;
		#endregion
		
		#region member vars
		protected Encoding anEncoding;

		protected int aBlockSize = 128;
		protected int aKeySize = 128;
		protected CipherMode _cipherMode = CipherMode.CBC;
		protected PaddingMode _paddingMode = PaddingMode.PKCS7;
		protected ILog logger;
		#endregion
	}
}
