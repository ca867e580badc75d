/*
 * Lets a configured object hook a certificate policy delegate into the process-wide
 * ServicePointManager validation callback. Each assignment adds another handler with += rather
 * than replacing earlier ones.
 */
using log4net;
using System.Net;
namespace veldania.med.garrolor.security {
	/// <summary>
	/// Summary description for AbstractCertificatePolicyAware.
	/// </summary>
	public abstract class AbstractCertificatePolicyAware : ICertificatePolicyAware {

		#region ICertificatePolicyAware Members
		public virtual ICertificatePolicyDelegate CertificatePolicy {
			set {
				ServicePointManager.ServerCertificateValidationCallback
					+= new System.Net.Security.RemoteCertificateValidationCallback(value.IsCertificateValid);
			}
		}
		#endregion
	}
}
