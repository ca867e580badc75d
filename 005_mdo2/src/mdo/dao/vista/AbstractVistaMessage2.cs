using System.Collections;
using System.Text;

namespace veldania.med.mdo.dao.vista
{
	/// <summary>
	/// A message of the new-style (one socket) broker protocol:
	/// "[XWB]" + initial header + content header + parameters + chr(4), each parameter as its type ('0' literal,
	/// '1' reference) + LPack(value) + "f", or "4f" when there is none.
	/// </summary>
	public abstract class AbstractVistaMessage2 : AbstractVistaMessage
	{
		/// <summary>
		/// Each parameter is stored already packed, in the order added, and buildMessage emits them
		/// in that order.
		/// </summary>
		protected IList parameters = new ArrayList();
		/// <summary>
		/// This is the digit count of every parameter's length prefix. Change it before adding
		/// parameters, because packed ones keep the old width.
		/// </summary>
		protected int lPackSize = 3;

		public virtual int LPackSize
		{
			get { return lPackSize; }
			set { lPackSize = value; }
		}

		protected abstract string getInitialHeader();

		protected abstract string getContentHeader();

		public override void addParameter(int type, string value)
		{
			// Type 1 gives '0' and type 2 gives '1'. Example: type 1, "ab", size 3 gives
			// "0002abf".
			parameters.Add((char)('0' + type - 1) + strLPack(value, lPackSize) + "f");
		}

		public override string buildMessage()
		{
			StringBuilder sb = new StringBuilder("[XWB]");
			sb.Append(getInitialHeader()).Append(getContentHeader());
			// A message with no parameters still carries the "4f" marker in place of the list.
			if (parameters.Count < 1)
			{
				sb.Append("4f");
			}
			foreach (string parameter in parameters)
			{
				sb.Append(parameter);
			}
			// chr(4) ends the frame.
			return sb.Append('\x0004').ToString();
		}
	}
}
