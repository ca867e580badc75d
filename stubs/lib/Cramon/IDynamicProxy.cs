// Replacement for Cramon.NetExtension.DynamicProxy (not served here): the marker of a dynamic proxy; the calls
// declared on it go to the proxy itself.
namespace Cramon.NetExtension.DynamicProxy
{
	public interface IDynamicProxy
	{
	}
}
