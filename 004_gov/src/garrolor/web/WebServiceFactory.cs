/*
 * Builds SOAP client proxies by class name. The name is resolved to a type, its public
 * parameterless constructor is invoked, and the result is cast to SoapHttpClientProtocol, with
 * credentials attached when they were set.
 */
using System;
using System.Net;
using System.Web.Services.Protocols;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.web {
	public class WebServiceFactory : IFactory {
		public static readonly object[] EMPTY_PARAMS = new object[0];
		public static readonly Type[] EMPTY_TYPES = new Type[0];
		protected ICredentials creds;
		protected string serviceName;

		public virtual object getInstance() {
			// The lookup ignores case and returns null instead of throwing, so the check below
			// reports an unknown name.
			Type classType = Type.GetType(serviceName, false, true);
			if (classType == null) {
				throw new ArgumentException("classname '" + serviceName + "' is not recognized");
			}
			SoapHttpClientProtocol rez = (SoapHttpClientProtocol) classType.GetConstructor(EMPTY_TYPES).Invoke(EMPTY_PARAMS);
			if (creds != null) {
				rez.Credentials = creds;
			}
			return rez;
		}

		public virtual ICredentials Credentials {
			set { creds = value; }
		}

		public virtual string ServiceClassName {
			set { serviceName = value; }
		}
	}
}
