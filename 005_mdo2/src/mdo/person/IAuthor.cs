namespace veldania.med.mdo.person
{
	/// <summary>
	/// The author of a note: id, name and signature.
	/// </summary>
	public interface IAuthor : INamedIdentifiable
	{
		/// <summary>
		/// Written as the author of each progress note in Patient.toXml.
		/// </summary>
		string Signature
		{
			get;
		}
	}
}
