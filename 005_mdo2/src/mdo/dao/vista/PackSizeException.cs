using System;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// Thrown when a response does not hold the expected number of elements.
	/// </summary>
	public class PackSizeException : Exception
	{
		/// <summary>
		/// The message carries both the expected count and the raw data that failed it.
		/// </summary>
		public PackSizeException(int expectedSize, string data)
			: base("expected size:" + expectedSize + ", data was:" + data)
		{}
	}
}
