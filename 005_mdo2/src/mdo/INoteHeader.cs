/*
 * Declares a named, identifiable note header with a read/write IMdoDate timestamp and IAuthor.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.person;

namespace veldania.med.mdo
{
	public interface INoteHeader : INamedIdentifiable
	{
		IMdoDate Timestamp
		{
			set;
			get;
		}
		IAuthor Author
		{
			set;
			get;
		}
	}
}
