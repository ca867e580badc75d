/*
 * Marks a type with a read/write URL string.
 */
namespace veldania.med.mdo
{
	public interface ILinked
	{
		string Url
		{
			set;
			get;
		}
	}
}
