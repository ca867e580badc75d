// Replacement for Spring.NET's Spring.Objects.ObjectWrapper (Spring.Core is not served here): only the members the code calls.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Spring.Objects
{
	/// <summary>
	/// Wraps an object and gets or sets its public instance properties by name. A value that is not assignable to the
	/// property is converted to the property type through that type's TypeConverter (e.g. text to a number).
	/// </summary>
	public class ObjectWrapper : IObjectWrapper
	{
		protected object wrappedInstance;

		public ObjectWrapper(object instance)
		{
			wrappedInstance = instance;
		}

		public virtual object WrappedInstance
		{
			get { return wrappedInstance; }
			set { wrappedInstance = value; }
		}

		public virtual PropertyInfo[] GetPropertyInfos()
		{
			return wrappedInstance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
		}

		public virtual object GetPropertyValue(string propertyName)
		{
			return getInfo(propertyName).GetValue(wrappedInstance, null);
		}

		public virtual void SetPropertyValue(string propertyName, object val)
		{
			PropertyInfo info = getInfo(propertyName);
			Type type = info.PropertyType;
			if (val != null && !type.IsInstanceOfType(val))
			{
				TypeConverter converter = TypeDescriptor.GetConverter(type);
				val = converter.CanConvertFrom(val.GetType()) ? converter.ConvertFrom(val) : Convert.ChangeType(val, type);
			}
			info.SetValue(wrappedInstance, val, null);
		}

		protected virtual PropertyInfo getInfo(string propertyName)
		{
			PropertyInfo found = null;
			foreach (PropertyInfo info in GetPropertyInfos())
			{
				if (info.Name == propertyName && info.GetIndexParameters().Length == 0
					&& (found == null || info.DeclaringType.IsSubclassOf(found.DeclaringType)))
				{
					found = info;
				}
			}
			if (found == null)
			{
				throw new ArgumentException("No property '" + propertyName + "' on " + wrappedInstance.GetType().FullName);
			}
			return found;
		}
	}
}
