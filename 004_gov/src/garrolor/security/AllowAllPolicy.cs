/*
 * Implements both the older ICertificatePolicy check and the callback-style
 * ICertificatePolicyDelegate. In each case it accepts a certificate only when no problem is
 * reported. When a problem is found and warnings are enabled, it logs the problem together with
 * the endpoint or sender and the certificate. IsCertificateValid is the method that
 * AbstractCertificatePolicyAware hooks into ServicePointManager.
 */
using System.Net;
using System.Net.Security;
using log4net;
namespace veldania.med.garrolor.security
{
    public class AllowAllPolicy : System.Net.ICertificatePolicy, ICertificatePolicyDelegate 
    {
        #region ICertificatePolicy Members
        protected ILog _logger;
        public AllowAllPolicy()
        {
            _logger = LogManager.GetLogger(this.GetType());
        }
        public virtual bool CheckValidationResult(System.Net.ServicePoint srvPoint, 
            System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
            System.Net.WebRequest request, int certificateProblem)
        {
            // certificateProblem is zero when the older policy API saw no error; any nonzero code
            // is logged and rejected.
            if (certificateProblem != 0
                && _logger.IsWarnEnabled)
            {
                _logger.Warn(string.Format("CheckValidationResult found cert errors:\ncertProblem:{0}\nsrvPoint:{1}\ncert:{2}", certificateProblem, srvPoint, certificate));
            }
            return certificateProblem == 0;
        }

        #endregion

        #region ICertificatePolicyDelegate Members

        public virtual bool IsCertificateValid(object sender, 
            System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
            System.Security.Cryptography.X509Certificates.X509Chain chain, 
            SslPolicyErrors sslErrors)
        {
            // Any SslPolicyErrors flag, alone or combined with others, makes the result false.
            if (sslErrors != SslPolicyErrors.None
                && _logger.IsWarnEnabled)
            {
                _logger.Warn(string.Format("IsCertificateValid found cert errors:\nerrors:{0}\nsender:{1}\ncert:{2}\nchain:{3}", sslErrors, sender, certificate, chain));
            }
            return sslErrors == SslPolicyErrors.None;
        }

        #endregion
    }
}
