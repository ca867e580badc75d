namespace veldania.med.mdo.dao.nhin.query
{
	/// <summary>
	/// A document class code and its coding scheme.
	/// </summary>
	public interface IDocumentCode
	{
		/// <summary>
		/// A class code is read together with the scheme that defines it.
		/// </summary>
		string DocumentClassificationCode { get; }
		string DocumentClassificationCodeScheme { get; }
	}
}
