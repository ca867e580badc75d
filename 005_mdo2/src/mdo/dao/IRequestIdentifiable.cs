namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Carries the id of the request it belongs to.
	/// </summary>
	public interface IRequestIdentifiable
	{
		/// <summary>
		/// It is read-only here; implementers decide where the id comes from.
		/// </summary>
		string RequestId { get; }
	}
}
