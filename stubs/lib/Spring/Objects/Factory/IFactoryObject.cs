// Replacement for Spring.NET's Spring.Objects.Factory.IFactoryObject (Spring.Core is not served here).
using System;

namespace Spring.Objects.Factory
{
	/// <summary>
	/// An object that makes another: a context holding it under a name hands out its product.
	/// </summary>
	public interface IFactoryObject
	{
		object GetObject();
		bool IsSingleton { get; }
		Type ObjectType { get; }
	}
}
