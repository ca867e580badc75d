/*
 * Declares the common row contract, which combines identity, facility, site, protocol and detail
 * awareness. It adds a read/write row number, error flag, annotation and site ID.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{
	public interface IMdoRow : IIdentifiable, IFacilityInfoAware, ISiteIdIdentifiable, IProtocolAware, IDetailAware
	{
		int RowId
		{
			set;
			get;
		}
		bool IsErrorEntry
		{
			set;
			get;
		}
		string Annotation
		{
			set;
			get;
		}
		string SiteId
		{
			set;
			get;
		}
	}
}
