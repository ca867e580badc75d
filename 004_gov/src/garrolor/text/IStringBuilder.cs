using System.Text;
namespace veldania.med.garrolor.text {
	/// <summary>
	/// <para>
	/// Title: IStringBuilder
	/// </para>
	/// <para>
	/// Description: objects that provide this function take a string buffer
	/// and append their content onto it. This way, they can do more complex
	/// assembly without having to do it only once with a series of statements.
	/// </para>
	/// </summary>
	public interface IStringBuilder {
		void buildString(StringBuilder str);
		/// <summary>
		/// Same as the one-argument form, with extra values the implementation may use while
		/// appending.
		/// </summary>
		void buildString(StringBuilder str, object[] parms);
	}
}
