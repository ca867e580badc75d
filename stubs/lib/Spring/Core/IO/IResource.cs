// Replacement for Spring.NET's Spring.Core.IO.IResource (Spring.Core is not served here): only the members the code calls.
using System;
using System.IO;

namespace Spring.Core.IO
{
	public interface IResource
	{
		Uri Uri { get; }
		FileInfo File { get; }
	}
}
