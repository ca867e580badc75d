// Replacement for StringTemplate 3's Antlr.StringTemplate.IAttributeRenderer (not served here).
namespace Antlr.StringTemplate
{
	/// <summary>
	/// Renders attribute values of one type; the second form gets the template's format option.
	/// </summary>
	public interface IAttributeRenderer
	{
		string ToString(object o);
		string ToString(object o, string formatName);
	}
}
