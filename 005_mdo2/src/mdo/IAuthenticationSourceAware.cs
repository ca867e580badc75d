/*
 * Marks a type as carrying a read/write authentication source string.
 */
namespace veldania.med.mdo
{
	public interface IAuthenticationSourceAware
	{
		string AuthenticationSource
		{
			set;
			get;
		}
	}
}
