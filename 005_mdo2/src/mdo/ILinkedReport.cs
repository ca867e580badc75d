/*
 * Declares a named, linked row with a read-only MIME type string.
 */
using veldania.med.mdo.dao;

namespace veldania.med.mdo
{
	public interface ILinkedReport : IMdoRow, ILinked, INamedIdentifiable
	{
		string MimeType
		{
			get;
		}
	}
}
