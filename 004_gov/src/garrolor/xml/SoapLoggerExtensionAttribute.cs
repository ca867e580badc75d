/*
 * Attaches SoapLoggerExtension to a web method, with a settable priority that starts at 1.
 */
using System;
using System.Web.Services.Protocols;

namespace veldania.med.garrolor.xml
{
	/// <summary>
	/// attaches the SoapLoggerExtension to a web method.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class SoapLoggerExtensionAttribute : SoapExtensionAttribute
	{
		private int priority = 1;

		public override int Priority
		{
			get{ return priority; }
			set{ priority = value;}
		}

		public override Type ExtensionType
		{
			get
			{
				return typeof (SoapLoggerExtension);
			}
		}
	}
}
