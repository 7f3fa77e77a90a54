using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using log4net;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;

namespace TokenManager.Pkcs11Service
{
    /// <summary>
    /// The key work of a certificate renewal on the program's token. A new key pair's request
    /// waits on the token, as a private data object labelled like the pair, until its
    /// certificate is imported, so a renewal that stops half-way can pick it up again.
    /// </summary>
    public class TokenKeyUtil
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(TokenKeyUtil));
        private const string CSR_APPLICATION = "TokenManager renewal request";

        /// <summary>
        /// Makes a new RSA key pair on the token and returns its DER PKCS#10 request for subject.
        /// </summary>
        public static byte[] GenKeypairAndGetPkcs10(string pin, int keySize, string subject, string label)
        {
            using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
            {
                var factory = session.Factories.ObjectAttributeFactory;
                byte[] id = session.GenerateRandom(20);
                var publicTemplate = new List<IObjectAttribute>
                {
                    factory.Create(CKA.CKA_TOKEN, true),
                    factory.Create(CKA.CKA_PRIVATE, false),
                    factory.Create(CKA.CKA_LABEL, label),
                    factory.Create(CKA.CKA_ID, id),
                    factory.Create(CKA.CKA_ENCRYPT, true),
                    factory.Create(CKA.CKA_VERIFY, true),
                    factory.Create(CKA.CKA_MODULUS_BITS, (ulong)keySize),
                    factory.Create(CKA.CKA_PUBLIC_EXPONENT, new byte[] { 0x01, 0x00, 0x01 })
                };
                var privateTemplate = new List<IObjectAttribute>
                {
                    factory.Create(CKA.CKA_TOKEN, true),
                    factory.Create(CKA.CKA_PRIVATE, true),
                    factory.Create(CKA.CKA_LABEL, label),
                    factory.Create(CKA.CKA_ID, id),
                    factory.Create(CKA.CKA_SENSITIVE, true),
                    factory.Create(CKA.CKA_EXTRACTABLE, false),
                    factory.Create(CKA.CKA_DECRYPT, true),
                    factory.Create(CKA.CKA_SIGN, true)
                };
                session.GenerateKeyPair(session.Factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS_KEY_PAIR_GEN),
                    publicTemplate, privateTemplate, out IObjectHandle publicKey, out IObjectHandle privateKey);
                var values = session.GetAttributeValue(publicKey, new List<CKA> { CKA.CKA_MODULUS, CKA.CKA_PUBLIC_EXPONENT });
                var rsaKey = new RsaKeyParameters(false, new BigInteger(1, values[0].GetValueAsByteArray()), new BigInteger(1, values[1].GetValueAsByteArray()));
                byte[] csr = Pkcs11Util.SignPkcs10(session, privateKey, subject, rsaKey, "SHA256");
                session.CreateObject(new List<IObjectAttribute>
                {
                    factory.Create(CKA.CKA_CLASS, CKO.CKO_DATA),
                    factory.Create(CKA.CKA_TOKEN, true),
                    factory.Create(CKA.CKA_PRIVATE, true),
                    factory.Create(CKA.CKA_LABEL, label),
                    factory.Create(CKA.CKA_APPLICATION, CSR_APPLICATION),
                    factory.Create(CKA.CKA_VALUE, csr)
                });
                session.Logout();
                return csr;
            }
        }

        /// <summary>
        /// True when a key pair labelled so still waits for its certificate; csr is its request.
        /// </summary>
        public static bool IsContainCthDTKeypair(string pin, string label, out byte[] csr)
        {
            csr = null;
            using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
            {
                foreach (var request in _pendingRequests(session).Where(r => r.Item3 == label))
                {
                    if (Pkcs11Util.FindKeys(session, CKO.CKO_PRIVATE_KEY, _requestKey(request.Item2)).Any())
                    {
                        csr = request.Item2;
                        break;
                    }
                }
                session.Logout();
            }
            return csr != null;
        }

        /// <summary>
        /// Stores the certificate beside its private key (same CKA_ID) under label; 0 on success,
        /// -1 when its private key is not on the token, -2 on any other failure.
        /// </summary>
        public static int ImportCertificate(string pin, X509Certificate2 cert, string label)
        {
            try
            {
                RsaKeyParameters publicKey = Pkcs11Util.GetRsaPublicKey(cert.RawData);
                using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
                {
                    IObjectHandle privateKey = Pkcs11Util.FindKeys(session, CKO.CKO_PRIVATE_KEY, publicKey).FirstOrDefault();
                    if (privateKey == null)
                    {
                        session.Logout();
                        return -1;
                    }
                    byte[] id = session.GetAttributeValue(privateKey, new List<CKA> { CKA.CKA_ID })[0].GetValueAsByteArray();
                    Pkcs11Util.CreateCertificateObject(session, cert.RawData, label, id);
                    // The pair has its certificate: its request no longer waits.
                    foreach (var request in _pendingRequests(session).Where(r => _requestKey(r.Item2).Equals(publicKey)))
                    {
                        session.DestroyObject(request.Item1);
                    }
                    session.Logout();
                }
                return 0;
            }
            catch (Exception e)
            {
                _log.Error(e);
                return -2;
            }
        }

        /// <summary>
        /// Removes each waiting request with its key pair; failures are only logged.
        /// </summary>
        public static void ImportRollback(string pin)
        {
            try
            {
                using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
                {
                    foreach (var request in _pendingRequests(session))
                    {
                        Pkcs11Util.DestroyKeyPair(session, _requestKey(request.Item2));
                        session.DestroyObject(request.Item1);
                    }
                    session.Logout();
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
        }

        /// <summary>
        /// The waiting requests: handle, DER request, label.
        /// </summary>
        private static List<Tuple<IObjectHandle, byte[], string>> _pendingRequests(ISession session)
        {
            var template = new List<IObjectAttribute>
            {
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_DATA),
                session.Factories.ObjectAttributeFactory.Create(CKA.CKA_APPLICATION, CSR_APPLICATION)
            };
            var requests = new List<Tuple<IObjectHandle, byte[], string>>();
            foreach (var handle in session.FindAllObjects(template))
            {
                var values = session.GetAttributeValue(handle, new List<CKA> { CKA.CKA_VALUE, CKA.CKA_LABEL });
                requests.Add(Tuple.Create(handle, values[0].GetValueAsByteArray(), values[1].GetValueAsString()));
            }
            return requests;
        }

        private static RsaKeyParameters _requestKey(byte[] csr)
        {
            return (RsaKeyParameters)new Pkcs10CertificationRequest(csr).GetPublicKey();
        }
    }
}
