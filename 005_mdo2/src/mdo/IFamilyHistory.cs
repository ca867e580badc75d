/*
 * Declares a history entry that adds read-only problem and relationship strings and their IDs.
 */
namespace veldania.med.mdo
{
	public interface IFamilyHistory : IHistory
	{
		string Problem
		{
			get;
		}
		string ProblemId
		{
			get;
		}
		string Relationship
		{
			get;
		}
		string RelationshipId
		{
			get;
		}
	}
}
