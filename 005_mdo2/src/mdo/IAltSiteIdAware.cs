/*
 * Marks a type as carrying a read/write alternate site ID string.
 */
namespace veldania.med.mdo
{
	public interface IAltSiteIdAware
	{
		string AlternateSiteId
		{
			set;
			get;
		}
	}
}
