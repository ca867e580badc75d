namespace veldania.med.garrolor.security
{
	/// <summary>
	/// <para>
	/// Title: IBase64CryptoProvider
	/// </para>
	/// <para>
	/// Description: An interface for base64 encoding text and decrypting such for clients that connect
	///</para>
	/// </summary>
	public interface IBase64CryptoProvider: ICryptoProvider
	{
		/// <summary>
		/// Decrypts base64-encoded encrypted bytes encoded by an ICryptoProvider implementation.
		/// </summary>
		/// <param name="encryptedBytes">base64-encoded encryptedBytes.</param>
		/// <returns>
		/// cleartext string, if cleartextBytes were encrypted.
		/// nonempty string, if cleartextBytes existed but were not encrypted
		/// </returns>
		string decryptFromBase64(string encryptedBytes);

		/// <summary>
		/// Encrypts ascii text into bytes encoded into Base64
		/// </summary>
		/// <param name="asciiText">text containing some credentials</param>
		/// <returns>ICryptoProvider-encrypted bytes</returns>
		string encryptToBase64(string asciiText);
	}
}
