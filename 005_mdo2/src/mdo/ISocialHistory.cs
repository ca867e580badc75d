/*
 * Extends a history entry with a read-only finding text and its identifier.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface ISocialHistory : IHistory
	{
		string Finding 
		{
			get;
		}
		
		string FindingId 
		{
			get;
		}
	}
}
