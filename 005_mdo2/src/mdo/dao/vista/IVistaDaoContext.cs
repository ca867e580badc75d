using veldania.med.garrolor.util;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// The settings of the VistA DAOs: those of every DAO, and the format of person names.
	/// </summary>
	public interface IVistaDaoContext : IDaoContext
	{
		/// <summary>
		/// Used where site replies hold person names. ParseHelper casts what such a format parses
		/// to IPersonName.
		/// </summary>
		IFormat PersonNameFormat { get; }
	}
}
