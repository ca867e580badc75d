/*
 * Pairs parsing a string into an object with formatting an object back into text.
 */
namespace veldania.med.garrolor.util {
	public interface IFormat {
		object parse(string data);

		string formatText(object anObject);
	}
}
