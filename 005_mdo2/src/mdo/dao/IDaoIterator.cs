/*
 * Steps through patient data DAOs in the usual moveNext-then-Current manner, and can be cancelled
 * and disposed.
 */
using System;

namespace veldania.med.mdo.dao
{
	public interface IDaoIterator : IDisposable,ICancellable
	{
		bool moveNext();

		IPatientDataSourceDao Current { get; }
		bool IsCancelled { get; }
	}
}
