/*
 * A callback interface with a single method, called to report that an operation was cancelled.
 */
namespace veldania.med.mdo.dao
{
	public interface IOperationCancelListener
	{
		void operationCancelled();
	}
}
