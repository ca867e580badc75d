namespace veldania.med.garrolor.text
{
	/// <summary>
	/// interface for a simple templating mechanism that allows reordering of parameters
	/// for non-important formatting schemes, as well as some other string manipulations.
	/// The implementation is supposed to be incredibly light.
	/// </summary>
    public interface ISimpleTemplateHelper
    {
		/// <summary>
		/// Placeholders follow String.Format, e.g. "{1} {0}" with items "a", "b" gives "b a".
		/// </summary>
		string getString(string template, params object[] items);
	}
}
