namespace veldania.med.garrolor.security
{
	/// <summary>
	/// <para>
	/// Title: ICryptoProvider
	/// </para>
	/// <para>
	/// Description: An interface for encrypting sensitive byte arrays, presumably for transmission over
	/// a network
	/// </para>
	/// </summary>
	public interface ICryptoProvider
	{
		/// <summary>
		/// Decrypts encrypted bytes encoded by this implementation.
		/// </summary>
		/// <param name="encryptedBytes">encrypted bytes that were encoded with this implementation.</param>
		/// <returns>
		///cleartext string, if cleartextBytes were encrypted
		///nonempty string, if cleartextBytes existed but were not encrypted
		/// </returns>
		string decrypt(byte[] encryptedBytes);

		/// <summary>
		/// implementations of this method should always return a non-empty array
		/// when given non-empty input.  For an input of lenth n, the implementation
		/// should return an encrypted array of length >= n that yields n after the
		/// corresponding decrypt is applied
		/// </summary>
		/// <param name="asciiText">an ascii-encoded string to be encrypted</param>
		/// <returns>an array of encrypted bytes</returns>
		byte[] encrypt(string asciiText);
	}
}
