namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Constants of the VistA DAO: the broker's input parameter types.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// These are aliases of VistaConstants, so both names give the same numbers.
		/// </summary>
		public class INPUT_PARAMETER
		{
			public const int LITERAL = VistaConstants.LITERAL;
			public const int REFERENCE = VistaConstants.REFERENCE;
		}
	}
}
