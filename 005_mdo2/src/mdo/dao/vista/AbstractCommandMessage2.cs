namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// A request message (as against a reply message) for a Command to the Broker (ala Connect, Disconnect, User Authorization)
	/// </summary>
	/// <remarks>[[traceability]]REQ-DAO-007</remarks>
	public abstract class AbstractCommandMessage2 : AbstractVistaMessage2
	{
		/// <summary>
		///  This gets the initial header character.  This header character 
		/// is a literal string "10", followed by the LPACK size, followed 
		/// by a literal string of "04".
		/// </summary>
		/// <returns>
		/// The initial header.
		/// </returns> 
		protected override string getInitialHeader()
		{
			// The header is the literal "10", then LPackSize as text, then "04", concatenated with
			// no separators between the three parts.
			return string.Concat( "10", LPackSize, "04");
		}
	}
}
