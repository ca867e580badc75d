/*
 * Holds a stack trace string only; it does not derive from Exception, so it cannot be thrown.
 */
namespace veldania.med.namingdirectory.webservice.exceptions { 
	public class WebServicesException 
	{
		public string fullStackTrace;
	}
}
