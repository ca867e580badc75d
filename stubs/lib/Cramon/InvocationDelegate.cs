// Replacement for Cramon.NetExtension.DynamicProxy (not served here): the handler a dynamic proxy hands each call to.
using System.Reflection;

namespace Cramon.NetExtension.DynamicProxy
{
	public delegate object InvocationDelegate(object target, MethodBase method, object[] parameters);
}
