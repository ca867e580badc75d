/*
 * Extends ISocialHistory with a read-only encounter string.
 */
namespace veldania.med.mdo
{
	public interface IOtherHistory : ISocialHistory
	{
		string Encounter
		{
			get;
		}
	}
}
