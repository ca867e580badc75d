/*
 * Describes a string-keyed map of objects with indexed read and write access, a count and an
 * enumerator over its keys.
 */
using System.Collections;

namespace veldania.med.garrolor.util.collections {
	public interface IStringObjectMap {
		object this[string key] { get; set; }
		int Count { get; }
		IEnumerator GetKeyEnumerator();
	}
}
