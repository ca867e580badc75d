/*
 * Declares a unit of work that is identified by request, run with a state object, cancellable and
 * disposable. It exposes any exception it records and holds a cancel listener that can be set.
 */
using System;

namespace veldania.med.mdo.dao
{
	public interface IOperation: IRequestIdentifiable, IDisposable 
	{
		void cancel();

		Exception Exception { get; }

		bool IsCancelled { get; }
    
		IOperationCancelListener OperationCancelListener
		{
			get;
			set;
		}

		void run(object stateObject);
	}
}
