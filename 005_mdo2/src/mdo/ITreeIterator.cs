using System;
using System.Collections;

namespace veldania.med.mdo
{
	/// <summary>
	/// Walks the nodes of a tree.
	/// </summary>
	public interface ITreeIterator : IEnumerator, IDisposable
	{
	}
}
