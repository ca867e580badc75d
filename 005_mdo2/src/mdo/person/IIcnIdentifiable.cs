namespace veldania.med.mdo.person
{
	/// <summary>
	/// Identified by an integration control number (ICN).
	/// </summary>
	public interface IIcnIdentifiable : IIdentifiable
	{
		/// <summary>
		/// Patient equality and hash code use this together with Id.
		/// </summary>
		string FullIcn
		{
			get;
		}
	}
}
