/*
 * Lets a caller assign a logging identifier; the property is write-only, so it cannot be read back
 * through this interface.
 */
namespace veldania.med.mdo.dao
{
	public interface ILoggingIdAware
	{
		string LoggingId { set; }
	}
}
