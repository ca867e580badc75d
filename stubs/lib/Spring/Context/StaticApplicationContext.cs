// Replacement for a Spring.NET application context (Spring.Core is not served here), without an XML object-definition
// reader: the program fills it with named objects and with factories that make a new object on every GetObject.
using System;
using System.Collections;
using System.Collections.Generic;
using Spring.Objects.Factory;

namespace Spring.Context
{
	public class StaticApplicationContext : IApplicationContext
	{
		protected IDictionary<string, object> singletons = new Dictionary<string, object>();
		protected IDictionary<string, Func<object>> prototypes = new Dictionary<string, Func<object>>();
		protected IDictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>Holds one object under the name; an IFactoryObject hands out its product instead.</summary>
		public virtual void RegisterObject(string name, object obj)
		{
			singletons[name] = obj;
			types[name] = obj is IFactoryObject ? ((IFactoryObject)obj).ObjectType : obj.GetType();
		}

		/// <summary>Makes a new object with the factory on every GetObject of the name.</summary>
		public virtual void RegisterPrototype<T>(string name, Func<T> factory)
		{
			prototypes[name] = delegate { return factory(); };
			types[name] = typeof(T);
		}

		public virtual object GetObject(string name)
		{
			object result;
			Func<object> factory;
			if (prototypes.TryGetValue(name, out factory))
			{
				result = factory();
			}
			else if (singletons.TryGetValue(name, out result))
			{
				if (result is IFactoryObject)
				{
					// as in Spring, a factory's product is handed out as the factory made it
					IFactoryObject factoryObject = (IFactoryObject)result;
					result = factoryObject.GetObject();
					if (factoryObject.IsSingleton)
					{
						singletons[name] = result;
					}
					return result;
				}
			}
			else
			{
				throw new ArgumentException("No object named '" + name + "' is defined");
			}
			return aware(result);
		}

		protected virtual object aware(object result)
		{
			if (result is IApplicationContextAware)
			{
				((IApplicationContextAware)result).ApplicationContext = this;
			}
			return result;
		}

		public virtual bool ContainsObject(string name)
		{
			return types.ContainsKey(name);
		}

		public virtual bool ContainsObjectDefinition(string name)
		{
			return types.ContainsKey(name);
		}

		public virtual string[] GetObjectNamesForType(Type type)
		{
			List<string> names = new List<string>();
			foreach (KeyValuePair<string, Type> entry in types)
			{
				if (type.IsAssignableFrom(entry.Value))
				{
					names.Add(entry.Key);
				}
			}
			return names.ToArray();
		}
	}
}
