// Replacement for Spring.NET's Spring.Core.IO.ConfigurableResourceLoader (Spring.Core is not served here).
using System;
using System.IO;

namespace Spring.Core.IO
{
	/// <summary>
	/// Resolves a file resource name: an optional "file://" prefix, then "~/" or a relative path taken against the
	/// application's base directory, or an absolute path.
	/// </summary>
	public class ConfigurableResourceLoader
	{
		public virtual IResource GetResource(string resourceName)
		{
			string path = resourceName;
			if (path.StartsWith("file://"))
			{
				path = path.Substring("file://".Length);
			}
			if (path.StartsWith("~"))
			{
				path = path.Substring(1).TrimStart('/', '\\');
			}
			path = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
			return new FileResource(path);
		}

		private class FileResource : IResource
		{
			private readonly FileInfo file;

			public FileResource(string path)
			{
				file = new FileInfo(path);
			}

			public Uri Uri
			{
				get { return new Uri(file.FullName); }
			}

			public FileInfo File
			{
				get { return file; }
			}
		}
	}
}
