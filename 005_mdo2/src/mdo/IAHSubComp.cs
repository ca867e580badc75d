namespace veldania.med.mdo
{
	/// <summary>
	/// An AH sub component entry.
	/// </summary>
	public interface IAHSubComp : INamedIdentifiable
	{
	}
}
