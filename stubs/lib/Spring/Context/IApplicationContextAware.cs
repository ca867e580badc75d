// Replacement for Spring.NET's Spring.Context.IApplicationContextAware (Spring.Core is not served here).
namespace Spring.Context
{
	/// <summary>
	/// An object that is handed the context it came from.
	/// </summary>
	public interface IApplicationContextAware
	{
		IApplicationContext ApplicationContext { set; }
	}
}
