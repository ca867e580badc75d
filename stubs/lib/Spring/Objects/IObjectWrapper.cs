// Replacement for Spring.NET's Spring.Objects.IObjectWrapper (Spring.Core is not served here): only the members the code calls.
using System.Reflection;

namespace Spring.Objects
{
	/// <summary>
	/// Reads and writes the public properties of a wrapped object by name.
	/// </summary>
	public interface IObjectWrapper
	{
		object WrappedInstance { get; set; }
		void SetPropertyValue(string propertyName, object val);
		object GetPropertyValue(string propertyName);
		PropertyInfo[] GetPropertyInfos();
	}
}
