/*
 * Supplies a static validation callback for ServicePointManager that accepts a server certificate
 * only when there are no SSL policy errors, and logs a warning describing any errors it sees.
 * setAllowAllCertificatesPolicy installs that callback with =, which replaces whatever callback
 * the process had. Chain errors are expanded into each failing chain status, and other error kinds
 * are logged with the sender and the error flags.
 */
using System;
using System.Net.Security; 
using System.Text;
using System.Security.Cryptography.X509Certificates;
using log4net;
using System.Net;

namespace veldania.med.garrolor.security
{
    public class AllCertificatesPolicy
    {
        public static bool allowAllCertificatesPolicy(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors policyErrors)
        {
            if (policyErrors != SslPolicyErrors.None)
            {
                ILog logger = LogManager.GetLogger("AllCertificatesPolicy.setAllowAllCertificatesPolicy");
                // Only an exact match takes the chain-detail path; when chain errors come combined
                // with other flags, the generic warning is used instead.
                if (policyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
                {
                    LogChainError(logger, sender, policyErrors, chain);
                }
                else
                {
                    logger.Warn(String.Format("Cert Problem: sender={0}, errorCode={1}", sender, policyErrors));
                }
            }
             
            return policyErrors == SslPolicyErrors.None;
        }
        public static void setAllowAllCertificatesPolicy()
        {
            ServicePointManager.ServerCertificateValidationCallback
                = new System.Net.Security.RemoteCertificateValidationCallback(allowAllCertificatesPolicy);
        }
        protected static void LogChainError(ILog logger, 
            object sender, SslPolicyErrors errors, X509Chain chain)
        {
            logger.Warn(String.Format("Cert change problem: sender={0}\n{1}", sender, GetChainErrorString(chain)));
        }
        /// <summary>
        /// Builds "Status:info" pairs joined by ", " for each chain status other than NoError, for
        /// example "UntrustedRoot:info, NotTimeValid:info". If no status qualifies, it returns a
        /// placeholder text.
        /// </summary>
        protected static string GetChainErrorString(X509Chain chain)
        {
            StringBuilder str = new StringBuilder();
            if (chain.ChainStatus != null)
            {
                foreach (X509ChainStatus status in chain.ChainStatus)
                {
                    if (status.Status != X509ChainStatusFlags.NoError)
                    {
                        if (str.Length>0) str.Append(", ");
                        str.Append(status.Status);
                        str.Append(':');
                        str.Append(status.StatusInformation);
                    }
                }
            }
            if (str.Length<1) str.Append("no chain statuses found");
            return  str.ToString();
        }
    }
}
