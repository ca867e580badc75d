/*
 * Extends IQueue with one extra removal method, popOtherEnd, for the queue's opposite end.
 */
namespace veldania.med.garrolor.util.collections
{
	public interface IDoubleEndQueue : IQueue
	{
		object popOtherEnd();
	}
}
