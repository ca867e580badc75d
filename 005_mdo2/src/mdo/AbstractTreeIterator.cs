using System;
using veldania.med.garrolor.exceptions;

namespace veldania.med.mdo
{
	/// <summary>
	/// Implementor should be both thread safe and walk entire tree
	/// even in the case of concrrently modifying the tree (or list) under iteration.
	/// </summary>
	/// <remarks>
	/// Implementor should also be a subclass of WeakReference in order to achieve
	/// memory efficiency for lightly searched iterators.
	/// </remarks>
	public abstract class AbstractTreeIterator : ITreeIterator
	{
		public abstract object Current
		{
			get;
		}

		
		public abstract bool MoveNext();

		
		/// <summary>
		/// Always throws, so an iterator cannot be rewound. Create a new one to walk the tree
		/// again.
		/// </summary>
		public virtual void Reset()
		{
			throw new UnsupportedOperationException();
		}


		/// <summary>
		/// Does nothing by default. Subclasses that hold resources must override it.
		/// </summary>
		public virtual void Dispose()
		{
		}
	}
}
