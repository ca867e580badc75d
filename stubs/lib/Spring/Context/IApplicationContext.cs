// Replacement for Spring.NET's Spring.Context.IApplicationContext (Spring.Core is not served here): only the members the code calls.
using System;

namespace Spring.Context
{
	public interface IApplicationContext
	{
		object GetObject(string name);
		bool ContainsObject(string name);
		bool ContainsObjectDefinition(string name);
		string[] GetObjectNamesForType(Type type);
	}
}
