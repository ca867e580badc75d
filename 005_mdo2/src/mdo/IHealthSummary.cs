/*
 * Declares a named, identifiable summary with read/write text.
 */
namespace veldania.med.mdo
{
	public interface IHealthSummary : INamedIdentifiable
	{
		string Text
		{
			set;
			get;
		}
	}
}
