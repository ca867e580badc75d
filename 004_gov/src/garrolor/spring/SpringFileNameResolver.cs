/*
 * Resolves a Spring resource name, such as a relative path, to the full path of the file behind
 * it, using Spring's configurable resource loader.
 */
using Spring.Core.IO;
using System.Security;
using System.IO;

namespace veldania.med.garrolor.spring {
	/// <summary>
	/// Summary description for SpringFileNameResolver.
	/// </summary>
	public class SpringFileNameResolver {
		public static string ResolveResourceName(string relativeResourceName) {
			ConfigurableResourceLoader loader = new ConfigurableResourceLoader();
			IResource resource = loader.GetResource(relativeResourceName);
			return resource.File.FullName;
			
		}
	}
}
