/*
 * Declares a source that hands back an ITree when asked, with no arguments.
 */
namespace veldania.med.mdo
{
	public interface ITreeFactory
	{
		ITree getTree();
	}
}
