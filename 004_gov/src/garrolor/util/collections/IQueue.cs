using System.Collections;

namespace veldania.med.garrolor.util.collections {
	/// <summary>
	/// <para>
	/// Title: IQueue
	/// </para>
	/// <para>
	/// Description: Represents a direct FIFO storage structure
	/// </para>
	/// </summary>
	public interface IQueue {
		bool IsEmpty { get; }
		int Size { get; }
		void push(object item);
		/// <summary>
		/// The queue is described as FIFO, so pop takes the oldest item.
		/// </summary>
		object pop();
		void clear();
		object getOldest();
		object getYoungest();
		IList drain();
	}
}
