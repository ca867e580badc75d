namespace veldania.med.garrolor {
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	public class Constants {
		/// <summary>
		/// Name string for the session id entry; every user must spell it the same way.
		/// </summary>
		public const string SESSION_ID = "sessionId";
	}
}
