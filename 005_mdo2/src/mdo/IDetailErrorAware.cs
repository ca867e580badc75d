/*
 * Declares a text field with a read/write flag for detail that errored out.
 */
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IDetailErrorAware : ITextField
	{
		bool IsDetailErroredOut
		{
			set;
			get;
		}
	}
}
