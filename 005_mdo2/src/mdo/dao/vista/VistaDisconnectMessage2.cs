namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// The disconnect (bye) command to the broker.
	/// </summary>
	public class VistaDisconnectMessage2 : AbstractCommandMessage2
	{
		protected override string getContentHeader()
		{
			// Only the content header differs from other commands: the packed "#BYE#" followed by
			// "5".
			return strSPack("#BYE#") + "5";
		}
	}
}
