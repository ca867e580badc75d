using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace veldania.med.garrolor.security
{
	/// <summary>
	/// a delegate for validating X.509 certificates, so that the validation logic
	/// can be injected as an ICertificatePolicyDelegate.
	/// </summary>
    public interface ICertificatePolicyDelegate
    {
		/// <summary>
		/// Same parameters as the standard remote-certificate validation callback; return true to
		/// accept the certificate.
		/// </summary>
		bool IsCertificateValid(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslErrors);
    }
}
