namespace veldania.med.mdo.dao
{
	/// <summary>
	/// A DAO that reads users.
	/// </summary>
	public interface IUserDao
	{
	}
}
