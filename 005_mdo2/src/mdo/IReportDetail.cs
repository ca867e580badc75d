/*
 * Declares a site- and protocol-aware row whose detail is an untyped object, labelled by a media
 * type string.
 */
using veldania.med.mdo.site;
using veldania.med.mdo.dao;


namespace veldania.med.mdo
{
	public interface IReportDetail: IMdoRow,IFacilityInfoAware,IProtocolAware
	{
		string MediaType { get; }
        object ReportObject { get; }
	}
}
