/*
 * Opens vistaConnection from hostname, port and loggingId, then returns 14, which makes connect
 * set ready.
 */
namespace veldania.med.mdo.dao.vista.fhie
{
	public class FhieSessionDataSourceDao : AbstractFhieDataDao
	{
		public override int finishConnecting()
		{
			vistaConnection.connect(new VistaConnectionParameters(hostname, port, loggingId));
			return 14;
		}
	}
}
