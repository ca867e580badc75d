using System.Text;
using System.Web;

namespace veldania.med.garrolor.text 
{
	/// <summary>
	/// An instance of this class can be used to Url encode query values from
	/// other classes
	/// See: IStringBuilder
	/// </summary>
	public class UrlEncodeStringBuilder : DefaultStringBuilder
	{
		/// <summary>
		/// Encodes the whole built text at once. Spaces become '+'.
		/// </summary>
		public override string getString(System.Text.StringBuilder str) 
		{
			return HttpUtility.UrlEncode(str.ToString());
		}
	}
}
