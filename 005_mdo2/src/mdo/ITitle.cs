/*
 * Declares a named, identifiable title that holds an array of note headers.
 */
namespace veldania.med.mdo
{
	public interface ITitle:INamedIdentifiable
	{
		INoteHeader[] NoteHeaders
		{
			get;
			set;
		}
	}
}
