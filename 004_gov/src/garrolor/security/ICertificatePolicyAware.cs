/*
 * Lets an object receive a certificate validation delegate through a write-only property.
 */
namespace veldania.med.garrolor.security
{
    public interface ICertificatePolicyAware
    {
		ICertificatePolicyDelegate CertificatePolicy { set; }
    }
}
