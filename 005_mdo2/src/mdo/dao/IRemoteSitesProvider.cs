using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Tells where else (which treating sites) a patient has data.
	/// </summary>
	public interface IRemoteSitesProvider
	{
		/// <summary>
		/// The factory casts the lookup DAO to this, so lookup DAOs used for multi-site reads must
		/// implement it.
		/// </summary>
		IRemoteData getRemoteData(IUser user, IPatient patient);
	}
}
