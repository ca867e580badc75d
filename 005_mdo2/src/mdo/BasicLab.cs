using veldania.med.mdo.dates;
using veldania.med.mdo.text;
using veldania.med.mdo.version;

namespace veldania.med.mdo
{
	/// <summary>
	/// Component agnostic Lab data.
	/// </summary>
	public class BasicLab : AbstractBasicLab
	{

		/// <summary>
		/// Adds nothing of its own. It relies on AbstractBasicLab for the "" defaults of facility,
		/// siteId and the string fields.
		/// </summary>
		public BasicLab ()
		{
		}
	}
}
