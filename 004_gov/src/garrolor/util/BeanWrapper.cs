/*
 * Reads and writes named values on a wrapped object through Spring's ObjectWrapper. Each get, set
 * or check first looks for a .NET property with the exact name. If there is none, or it can't be
 * read or written as needed, it falls back to public methods found by reflection: is/get methods
 * for reading and set methods for writing. Names containing a dot are treated as nested, and the
 * method fallback refuses them.
 */
using System;
using System.Reflection;
using Spring.Objects;

namespace veldania.med.garrolor.util 
{
  /// <summary>
  /// Wrapper class for a general type of data.  Properties of the wrapped object are read and
  /// written either through its properties or through its is/get/set methods.
  /// </summary>
  public class BeanWrapper : IBeanWrapper
  { 
	 /// <summary>
	 /// Wrapped object.
	 /// </summary>
	 protected IObjectWrapper objectWrapper;
	     
	 /// <summary>
	 /// Return type used to tell getters (non-void) from setters (void) during method lookup.
	 /// </summary>
	 protected static Type VOID = Type.GetType("System.Void");

	 /// <summary>
	 /// Creates an instance of BeanWrapper by calling this("").
	 /// </summary>
	 public BeanWrapper() : this("")
	 {
	 }

	 /// <summary>
	 /// Creates an instance of BeanWrapper with the specified parent.
	 /// </summary>
	 /// <param name="parent"></param>
	 public BeanWrapper(object parent)
	 {
		 objectWrapper = new ObjectWrapper(parent);
	 }
	   
	 public bool isReadableProperty(string propertyName) 
	 {
		   PropertyInfo info = getPropertyInfo(propertyName);
		   if (info != null && info.CanRead) 
		   {
			   return true;
		   }
		   return isReadableMethodProperty(propertyName);
	 }
   
	 public bool isReadableMethodProperty(string propertyName) 
	 {
	 	 if (isNested(propertyName)) 
	 	 {
	 		 return false;
	 	 }
		 // The name is capitalized before the is/get prefix is added, so "active" looks for
		 // isActive or getActive.
		 return getReadMethod(toCapitalized(propertyName)) != null;
	 }
   
	 public bool isWritableProperty(string propertyName) 
	 { 
		 PropertyInfo info = getPropertyInfo(propertyName);
		 if (info != null && info.CanWrite) 
		 {
			 return true;
		 }
		 return isWritableMethodProperty(propertyName);
	 }

	 public bool isWritableMethodProperty(string propertyName) 
	 {
		 if (isNested(propertyName)) 
		 {
			 return false;
		 }
		 return getWriteMethod(toCapitalized(propertyName)) != null;
	 }

	 /// <summary>
	 /// Gets or sets the wrapped object.
	 /// </summary>
	 public Object WrappedInstance
	 {
		 get 
		 {
			 return this.objectWrapper.WrappedInstance;
		 }
		 set
		 {
			 this.objectWrapper.WrappedInstance = value;
		 }
	 }
	   
	 public void setProperty(string propertyName, object property) 
	 {
		 PropertyInfo info = getPropertyInfo(propertyName);
		 if (info != null && info.CanWrite) 
		 {
			 // A readable-only property fails CanWrite and drops to the method path below. That
			 // path throws if no matching set method exists.
			 this.objectWrapper.SetPropertyValue(info.Name, property);
		 }
			 //must be a method
		 else 
		 {
			 setPropertyByMethod(propertyName, property);
		 }
	 }

	 public void setPropertyByMethod(string propertyName, object property) 
	 {
		 if (isNested(propertyName)) 
		 {
			 throw new ArgumentException("Nested 'set' properties not allowed at this time");
		 }
		 MethodInfo method = getWriteMethod(toCapitalized(propertyName));
		 if (method != null) 
		 {
			 // The single value is passed as the only argument. Reflection rejects it if its type
			 // doesn't fit the parameter.
			 method.Invoke(this.objectWrapper.WrappedInstance, new Object[]{property});
		 }
		 else 
		 {
			 throw new ArgumentException("Cannot set property; property not found: " + propertyName);
		 }
	 }

	 public object getProperty(string propertyName) 
	 {
		 PropertyInfo info = getPropertyInfo(propertyName);
		 if (info != null && info.CanRead) 
		 {
			 return this.objectWrapper.GetPropertyValue(info.Name);
		 }
		 return getPropertyByMethod(propertyName);
	 }
	   
	 public object getPropertyByMethod(string propertyName) 
	 {
		 // A dotted name isn't checked here. It turns into a method name no method has, so it ends
		 // in the ArgumentException below.
		 MethodInfo method = getReadMethod(toCapitalized(propertyName));
		 if (method != null) 
		 {
			 return method.Invoke(this.objectWrapper.WrappedInstance, null);
		 }
		 throw new ArgumentException("Cannot get property; property name not found: " + propertyName);
	 }

	 protected virtual bool isNested(string propName) 
	 {
		   return propName != null && propName.IndexOf(".") > -1;
	 }
   
	 /// <summary>
	 /// Returns the first public method named exactly is+name or get+name that has a return value
	 /// and takes no parameters. Matching is case-sensitive. If both an is and a get method exist,
	 /// the order GetMethods returns decides which one wins.
	 /// </summary>
	 protected virtual MethodInfo getReadMethod(string name) 
	 {
		 MethodInfo[] list = this.objectWrapper.WrappedInstance.GetType().GetMethods();
		 if (list == null) 
		 {
			 return null;
		 }
		 string checkName = "is" + name;
		 string checkName1 = "get" + name;
		 for (int i=0; i<list.Length; i++) 
		 {
			 if (checkName.Equals(list[i].Name) || checkName1.Equals(list[i].Name)) 
			 {
				 if (!list[i].ReturnType.Equals(VOID)) 
				 {
				   if (list[i].GetParameters() == null || list[i].GetParameters().Length < 1) 
				   {
					   return list[i];
				   }
				 }
			 }
		 }
	     return null;
	 }
	 
	 protected virtual PropertyInfo getPropertyInfo(string name) 
	 {
		 PropertyInfo[] info = this.objectWrapper.GetPropertyInfos();
		 if (info == null || info.Length < 1) 
		 {
			 return null;
		 }
		 for (int i=0; i<info.Length; i++) 
		 {
			 // Property names must match case exactly, unlike the setter lookup.
			 if (info[i].Name.Equals(name)) 
			 {
				 return info[i];
			 }
		 }
		 return null;
	 }
	   
	 protected virtual string toCapitalized(string str) 
	 {
		 if (str == null) 
		 {
			 return null;
		 }
		 // Only the first character is uppercased. "x" becomes "X" and "firstName" becomes
		 // "FirstName", and the rest is left as it is.
		 if (str.Length < 2) 
		 {
			 return str.ToUpper();
		 }
		 return (str.Substring(0, 1).ToUpper() + str.Substring(1));
	 }

	 protected virtual MethodInfo getWriteMethod(string name) 
	 {
		 MethodInfo[] list = this.objectWrapper.WrappedInstance.GetType().GetMethods();
		 if (list == null) 
		 {
			 return null;
		 }
		 string checkName = "set" + name;
		 // Unlike read lookup, setter matching ignores case, so "SETNAME" and "setName" both match
		 // "Name". The first void method with exactly one parameter wins, so overloads are chosen
		 // by reflection order.
		 checkName = checkName.ToLower();
		 for (int i=0; i<list.Length; i++) 
		 {
			 if (
				checkName.Equals(list[i].Name.ToLower()) && 
				list[i].ReturnType.Equals(VOID) && 
				list[i].GetParameters() != null && 
				list[i].GetParameters().Length == 1
				) 
			  {
				return list[i];
			  }
		 }
		 return null;
	 }
  } 
}
