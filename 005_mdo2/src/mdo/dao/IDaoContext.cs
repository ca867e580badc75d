/*
 * Exposes the settings a DAO works within: a national ID format and validator, a parser map, a
 * site table DAO, a timeout, a context string and a check message. It also offers a per-type test
 * for whether detail is available.
 */
using System.Collections;
using veldania.med.garrolor.util;
using veldania.med.mdo.site;


namespace veldania.med.mdo.dao
{
	public interface IDaoContext: IProtocolAware
	{
		string CheckDetailsMessage { get;}
		string ContextString { get; }
		IFormat NationalIdFormat { get; }
		INationalIdValidator NationalIdValidator { get; }
		IDictionary ParserMap { get; }
		ISiteTableDao SiteTableDao { get; }
		int Timeout { get; }
		bool isDetailAvailable(string detailType);
	}
}
