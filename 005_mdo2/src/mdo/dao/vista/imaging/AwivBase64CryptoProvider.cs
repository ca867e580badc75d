/*
 * Encrypts and decrypts strings through an external AWIV encryption component, taking a lock
 * around every string call so that only one thread at a time uses this provider's encrypter
 * instance.
 */
using System;

using veldania.med.garrolor.security;

using AWIVEncryption;

namespace veldania.med.mdo.dao.vista.imaging
{
	public class AwivBase64CryptoProvider : IBase64CryptoProvider
	{
		protected IMagAWIVCryptoX awivEncrypter = new MagAWIVCryptoXClass();
		/// <summary>
		/// Per-instance lock object; separate providers each hold their own encrypter and lock.
		/// </summary>
		protected object sem = new object();

        public string decryptFromBase64(string aString)
		{
			string s;
			lock (sem)
			{
				s = awivEncrypter.DecryptString(aString).ToString();
			}
			return s;
		}
        
        public string encryptToBase64(string aString)
		{
            string s;
			lock (sem)
			{
				s = awivEncrypter.EncryptString(aString).ToString();
			}
			return s;
		}

        public string decrypt(byte[] encryptedBytes)
		{
			throw new Exception("method not implemented.");
		}
        
        public byte[] encrypt(string asciiText)
		{
            throw new Exception("method not implemented.");
		}
	}
}
