using veldania.med.mdo.version;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Knows the version of the server it talks to.
	/// </summary>
	public interface IServerVersionable
	{
		/// <summary>
		/// This is a method, not a property, so each call may query the server.
		/// </summary>
		IVersion getServerVersion();
	}
}
