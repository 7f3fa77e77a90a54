/*
 * Lists the X.509 certificates stored on the token, and can keep only those whose public key is
 * also stored on the token as a public-key object. Each public method gets its own session from
 * TokenConnector and disposes it on return. The key filter runs inside that same session because
 * Pkcs11Util.FindKeys searches the token through it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace TokenManager.Pkcs11Service
{
    /// <summary>
    /// Reads the certificates on the program's token; no PIN is needed.
    /// </summary>
    public class TokenCertificateUtil
    {
        public static List<X509Certificate2> ListAllCertificates()
        {
            using (ISession session = TokenConnector.GetInstance().OpenSession(false))
            {
                return _readCertificates(session);
            }
        }

        /// <summary>
        /// The certificates whose key pair is on the token, found by its public key.
        /// </summary>
        public static List<X509Certificate2> ListAllCertwithKeys()
        {
            using (ISession session = TokenConnector.GetInstance().OpenSession(false))
            {
                // ToList runs the whole Where before the using block disposes the session, so
                // every FindKeys search still has an open session to work with.
                return _readCertificates(session)
                    .Where(cert => Pkcs11Util.FindKeys(session, CKO.CKO_PUBLIC_KEY, Pkcs11Util.GetRsaPublicKey(cert.RawData)).Any())
                    .ToList();
            }
        }

        /// <summary>
        /// Finds only objects whose class is CKO_CERTIFICATE and whose certificate type is
        /// CKC_X_509, so other kinds of certificate object are skipped, and a token with none gives
        /// an empty list. Each handle's CKA_VALUE bytes are parsed by X509Certificate2, and one
        /// value it cannot parse throws out of the whole call.
        /// </summary>
        private static List<X509Certificate2> _readCertificates(ISession session)
        {
            var template = new List<IObjectAttribute>
            {
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509)
            };
            return session.FindAllObjects(template)
                .Select(handle => new X509Certificate2(session.GetAttributeValue(handle, new List<CKA> { CKA.CKA_VALUE })[0].GetValueAsByteArray()))
                .ToList();
        }
    }
}
