/*
 * Declares a type that can render itself as an XML string.
 */
namespace veldania.med.mdo
{
	public interface IXmlConvertable
	{	
		string toXml();
	}
}
