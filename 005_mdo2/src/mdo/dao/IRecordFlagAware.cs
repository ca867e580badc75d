using System.Collections;

namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Reads a patient's record flags.
	/// </summary>
	public interface IRecordFlagAware
	{
		/// <summary>
		/// It takes no patient argument; the patient comes from instance state.
		/// </summary>
		IList getRecordFlags();
	}
}
