namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Knows the DUZ (the user's id) at the VistA site it works for.
	/// </summary>
	public interface IDuzUser
	{
		/// <summary>
		/// The id is held in the site's string form and is settable after construction.
		/// </summary>
		string Duz { get; set; }
	}
}
