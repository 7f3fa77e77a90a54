/*
 * Finds the certificate that issued a given certificate, and can show a certificate in the system
 * dialog. It searches the Windows certificate stores first, then downloads from the CA-issuers
 * addresses that BouncyCastleHelper reads from the certificate. A candidate is accepted only if
 * _isIssuerOf passes, so its subject bytes must match the issuer name and its key must verify the
 * certificate's signature. A certificate with the same name but a different key is therefore
 * skipped.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using log4net;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace TokenManager.Util.CertUtil
{
    public class CertificateUtil
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(CertificateUtil));

        /// <summary>
        /// Opens the system's certificate dialog (Windows).
        /// </summary>
        public static void ViewCert(X509Certificate2 cert)
        {
            X509Certificate2UI.DisplayCertificate(cert);
        }

        /// <summary>
        /// The certificate of the issuer: from the current user's and the machine's stores when
        /// there, else fetched from the certificate's CA-issuer addresses; null when neither
        /// gives one that signed it.
        /// </summary>
        public static X509Certificate2 GetCACertificate(X509Certificate2 cert)
        {
            // The search order is CurrentUser before LocalMachine, and intermediate CAs before
            // roots within each location, and the first signing match wins. For example, a
            // matching intermediate in the user's store is returned before a matching root in the
            // machine store.
            foreach (StoreLocation location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                foreach (StoreName name in new[] { StoreName.CertificateAuthority, StoreName.Root })
                {
                    using (var store = new X509Store(name, location))
                    {
                        try
                        {
                            // OpenExistingOnly makes Open throw when the store does not exist,
                            // rather than creating it, and that store is then skipped.
                            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        X509Certificate2 found = store.Certificates.Cast<X509Certificate2>().FirstOrDefault(ca => _isIssuerOf(ca, cert));
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
            }
            // Reached only when no store held a signing issuer. The URLs are tried in order, and a
            // failed download, a failed parse or a wrong certificate moves on to the next one.
            foreach (string url in BouncyCastleHelper.GetAccessUrls(cert, AccessDescription.IdADCAIssuers))
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        // The downloaded bytes must be something X509Certificate2 can load,
                        // otherwise the constructor throws into the catch below.
                        var ca = new X509Certificate2(client.DownloadData(url));
                        if (_isIssuerOf(ca, cert))
                        {
                            return ca;
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.Error("Cannot fetch the issuer from " + url + ": " + e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// True when ca is named as the certificate's issuer and its key signed the certificate.
        /// </summary>
        private static bool _isIssuerOf(X509Certificate2 ca, X509Certificate2 cert)
        {
            // The names are compared as raw DER bytes, so the same name encoded differently, for
            // example with another string type, does not match.
            if (!ca.SubjectName.RawData.SequenceEqual(cert.IssuerName.RawData))
            {
                return false;
            }
            try
            {
                var parser = new X509CertificateParser();
                // Verify throws when ca's public key does not verify the certificate's signature,
                // and any exception here counts as not the issuer.
                parser.ReadCertificate(cert.RawData).Verify(parser.ReadCertificate(ca.RawData).GetPublicKey());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
