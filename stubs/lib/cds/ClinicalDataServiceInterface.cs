// Replacement for the CDS client library (veldania.med.cds.client, not served here): the interface of the Clinical
// Data Service that part 005 reads VHIM data through.
namespace veldania.med.cds.client
{
	public interface ClinicalDataServiceInterface
	{
		bool isAlive();

		string readClinicalData(string templateId, string filterData, string filterId, string requestId);
	}
}
