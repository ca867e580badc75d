// Replacement for the CAIP client library (veldania.med.caip.client, not served here): only the members part 002 calls.
using System;
using System.IO;
using System.Xml;
using veldania.med.caip.client.exceptions;

namespace veldania.med.caip.client.config
{
	/// <summary>
	/// Reads caipConfig.xml:
	/// &lt;caipConfig site="..."&gt;
	///   &lt;namingDirectory priority="1" url="http://host:port/NDSWebService/NamingDirectoryService"/&gt;
	///   &lt;businessDelegate id="..." class="full class name" technology="WebService"/&gt;
	/// &lt;/caipConfig&gt;
	/// </summary>
	public class CaipConfigurator
	{
		public static CaipConfigurationAcceptor doConfigureCaip(string caipConfigPath)
		{
			// a relative name is looked for where the application is, as on its classpath
			caipConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, caipConfigPath);
			if (!File.Exists(caipConfigPath))
			{
				throw new CaipConfigurationFileNotFoundException("CAIP configuration file " + caipConfigPath + " not found");
			}
			XmlDocument config = new XmlDocument();
			config.Load(caipConfigPath);
			CaipConfigurationAcceptor acceptor = new CaipConfigurationAcceptor();
			acceptor.Site = config.DocumentElement.GetAttribute("site");
			foreach (XmlElement nds in config.DocumentElement.SelectNodes("namingDirectory"))
			{
				acceptor.NDSConnectionInfoList.Add(int.Parse(nds.GetAttribute("priority")), nds.GetAttribute("url"));
			}
			foreach (XmlElement bd in config.DocumentElement.SelectNodes("businessDelegate"))
			{
				acceptor.BusinessDelegates[bd.GetAttribute("id")] = new BusinessDelegateDDInfoImpl(
					bd.GetAttribute("id"), bd.GetAttribute("class"), bd.GetAttribute("technology"));
			}
			return acceptor;
		}
	}
}
