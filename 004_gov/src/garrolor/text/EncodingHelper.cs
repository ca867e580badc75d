using System.Text;
namespace veldania.med.garrolor.text {
	/// <summary>
	/// This class is used to point Spring to the right encoding class
	/// at run time, avoiding compile-time dependencies (for some reason
	/// Encoding is a class and not an interface)
	/// </summary>
	public class EncodingHelper{
		/// <summary>
		/// Unknown encoding names or code page numbers make Encoding.GetEncoding throw.
		/// </summary>
		public static Encoding getEncodingByName(string encodingName) {
			return Encoding.GetEncoding(encodingName);
		}
		public static Encoding getEncodingByNumber(int num) {
			return Encoding.GetEncoding(num);
		}
	}
}
