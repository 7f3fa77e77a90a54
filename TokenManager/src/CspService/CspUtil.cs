using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using log4net;
using TokenManager.Pkcs11Service;
using TokenManager.Util.CertUtil;

namespace TokenManager.CspService
{
    public class CspUtil
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(CspUtil));

        /// <summary>
        /// Makes sure every certificate on the token has its issuing chain in the current user's
        /// stores: intermediates in CA, the root in Root, each added only where missing. Failures
        /// are only logged.
        /// </summary>
        public static void CheckForCAChain()
        {
            try
            {
                foreach (X509Certificate2 cert in TokenCertificateUtil.ListAllCertificates())
                {
                    X509Certificate2 current = cert;
                    // The depth bound stops a chain whose issuers name each other in a loop.
                    for (int depth = 0; depth < 10; depth++)
                    {
                        X509Certificate2 issuer = CertificateUtil.GetCACertificate(current);
                        if (issuer == null)
                        {
                            _log.Warn("Issuer not found for " + current.Subject);
                            break;
                        }
                        bool isRoot = issuer.SubjectName.RawData.SequenceEqual(issuer.IssuerName.RawData);
                        _addIfMissing(issuer, isRoot ? StoreName.Root : StoreName.CertificateAuthority);
                        if (isRoot)
                        {
                            break;
                        }
                        current = issuer;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
        }

        private static void _addIfMissing(X509Certificate2 cert, StoreName name)
        {
            using (var store = new X509Store(name, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                if (store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false).Count == 0)
                {
                    _log.Info("Adding to " + name + ": " + cert.Subject);
                    store.Add(cert);
                }
            }
        }
    }
}
