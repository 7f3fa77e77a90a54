using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using log4net;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;

namespace TokenManager.Pkcs11Service
{
    /// <summary>
    /// PIN and key work on the program's token (TokenConnector.GetInstance()).
    /// </summary>
    public class Pkcs11Util
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(Pkcs11Util));

        private static readonly Dictionary<string, CKM> _signMechanisms = new Dictionary<string, CKM>
        {
            { "SHA1", CKM.CKM_SHA1_RSA_PKCS },
            { "SHA256", CKM.CKM_SHA256_RSA_PKCS },
            { "SHA384", CKM.CKM_SHA384_RSA_PKCS },
            { "SHA512", CKM.CKM_SHA512_RSA_PKCS }
        };

        /// <summary>
        /// 0 for the right PIN, -2 for a wrong one, -3 when the PIN is locked, -1 on any other
        /// failure.
        /// </summary>
        public static int CheckUserPin(string pin)
        {
            try
            {
                using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
                {
                    session.Logout();
                }
                return 0;
            }
            catch (Exception e)
            {
                return _pinErrorCode(e);
            }
        }

        /// <summary>
        /// Changes the user PIN; the codes are those of CheckUserPin.
        /// </summary>
        public static int ResetUserPin(string currentPin, string newPin)
        {
            try
            {
                using (ISession session = TokenConnector.GetInstance().OpenUserSession(currentPin))
                {
                    session.SetPin(currentPin, newPin);
                    session.Logout();
                }
                return 0;
            }
            catch (Exception e)
            {
                return _pinErrorCode(e);
            }
        }

        private static int _pinErrorCode(Exception e)
        {
            _log.Error(e.Message);
            CKR rv = (e as Pkcs11Exception)?.RV ?? CKR.CKR_GENERAL_ERROR;
            if (rv == CKR.CKR_PIN_INCORRECT || rv == CKR.CKR_PIN_LEN_RANGE)
            {
                return -2;
            }
            return rv == CKR.CKR_PIN_LOCKED ? -3 : -1;
        }

        /// <summary>
        /// Logs in as SO and sets the user PIN to the DEFAULT_USER_PIN setting, handed back in
        /// defaultPin. When a session left open is still logged in as the user, the user is logged
        /// out first, so the SO PIN is still checked. Throws when it can't.
        /// </summary>
        public static void UnlockPin(string soPin, out string defaultPin)
        {
            defaultPin = ConfigurationManager.AppSettings["DEFAULT_USER_PIN"];
            using (ISession session = TokenConnector.GetInstance().OpenSession(true))
            {
                try
                {
                    session.Login(CKU.CKU_SO, soPin);
                }
                catch (Pkcs11Exception e) when (e.RV == CKR.CKR_USER_ANOTHER_ALREADY_LOGGED_IN)
                {
                    session.Logout();
                    session.Login(CKU.CKU_SO, soPin);
                }
                session.InitPin(defaultPin);
                session.Logout();
            }
        }

        /// <summary>
        /// A DER PKCS#10 request for subject over the old certificate's public key, signed on the
        /// token by its private key with the named hash.
        /// </summary>
        public static byte[] GeneratePkcs10(string pin, string subject, string hashName, byte[] oldCertRaw)
        {
            RsaKeyParameters publicKey = GetRsaPublicKey(oldCertRaw);
            using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
            {
                IObjectHandle privateKey = FindKeys(session, CKO.CKO_PRIVATE_KEY, publicKey).FirstOrDefault();
                if (privateKey == null)
                {
                    throw new Exception("Private key of the certificate not found on the token");
                }
                byte[] csr = SignPkcs10(session, privateKey, subject, publicKey, hashName);
                session.Logout();
                return csr;
            }
        }

        /// <summary>
        /// The request as PEM text: Base64 in 64-character lines between the PKCS#10 markers.
        /// </summary>
        public static string GetPkcs10WellformBase64(byte[] pkcs10)
        {
            string base64 = Convert.ToBase64String(pkcs10);
            var text = new StringBuilder("-----BEGIN CERTIFICATE REQUEST-----\n");
            for (int i = 0; i < base64.Length; i += 64)
            {
                text.Append(base64, i, Math.Min(64, base64.Length - i)).Append('\n');
            }
            return text.Append("-----END CERTIFICATE REQUEST-----").ToString();
        }

        /// <summary>
        /// Deletes the private and public keys of the certificate's key pair.
        /// </summary>
        public static void RemoveOldKeys(string pin, X509Certificate2 cert)
        {
            RsaKeyParameters publicKey = GetRsaPublicKey(cert.RawData);
            using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
            {
                DestroyKeyPair(session, publicKey);
                session.Logout();
            }
        }

        public static void RemoveOldCert(string pin, X509Certificate2 cert)
        {
            using (ISession session = TokenConnector.GetInstance().OpenUserSession(pin))
            {
                var template = new List<IObjectAttribute>
                {
                    session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                    session.Factories.ObjectAttributeFactory.Create(CKA.CKA_VALUE, cert.RawData)
                };
                foreach (var handle in session.FindAllObjects(template))
                {
                    session.DestroyObject(handle);
                }
                session.Logout();
            }
        }

        /// <summary>
        /// Stores a DER certificate on the token as a public object under label, with the CKA_ID
        /// of its key pair.
        /// </summary>
        public static IObjectHandle CreateCertificateObject(ISession session, byte[] certificate, string label, byte[] id)
        {
            Org.BouncyCastle.X509.X509Certificate cert = new X509CertificateParser().ReadCertificate(certificate);
            var factory = session.Factories.ObjectAttributeFactory;
            return session.CreateObject(new List<IObjectAttribute>
            {
                factory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                factory.Create(CKA.CKA_TOKEN, true),
                factory.Create(CKA.CKA_PRIVATE, false),
                factory.Create(CKA.CKA_MODIFIABLE, true),
                factory.Create(CKA.CKA_LABEL, label),
                factory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509),
                factory.Create(CKA.CKA_TRUSTED, false),
                factory.Create(CKA.CKA_SUBJECT, cert.SubjectDN.GetDerEncoded()),
                factory.Create(CKA.CKA_ID, id),
                factory.Create(CKA.CKA_ISSUER, cert.IssuerDN.GetDerEncoded()),
                factory.Create(CKA.CKA_SERIAL_NUMBER, new DerInteger(cert.SerialNumber).GetDerEncoded()),
                factory.Create(CKA.CKA_VALUE, certificate)
            });
        }

        internal static RsaKeyParameters GetRsaPublicKey(byte[] certRaw)
        {
            Org.BouncyCastle.X509.X509Certificate cert = new X509CertificateParser().ReadCertificate(certRaw);
            if (!(cert.GetPublicKey() is RsaKeyParameters))
            {
                throw new NotSupportedException("Currently only RSA keys are supported");
            }
            return (RsaKeyParameters)cert.GetPublicKey();
        }

        /// <summary>
        /// The keys of the given class whose modulus and exponent are those of publicKey; the
        /// token matches them, as PKCS#11 keeps both as unsigned big-endian bytes.
        /// </summary>
        internal static List<IObjectHandle> FindKeys(ISession session, CKO keyClass, RsaKeyParameters publicKey)
        {
            var factory = session.Factories.ObjectAttributeFactory;
            return session.FindAllObjects(new List<IObjectAttribute>
            {
                factory.Create(CKA.CKA_CLASS, keyClass),
                factory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA),
                factory.Create(CKA.CKA_MODULUS, publicKey.Modulus.ToByteArrayUnsigned()),
                factory.Create(CKA.CKA_PUBLIC_EXPONENT, publicKey.Exponent.ToByteArrayUnsigned())
            });
        }

        /// <summary>
        /// Deletes the private and public keys of publicKey's pair.
        /// </summary>
        internal static void DestroyKeyPair(ISession session, RsaKeyParameters publicKey)
        {
            foreach (var key in FindKeys(session, CKO.CKO_PRIVATE_KEY, publicKey).Concat(FindKeys(session, CKO.CKO_PUBLIC_KEY, publicKey)))
            {
                session.DestroyObject(key);
            }
        }

        /// <summary>
        /// Builds the PKCS#10 request for publicKey and signs it on the token with privateKey.
        /// </summary>
        internal static byte[] SignPkcs10(ISession session, IObjectHandle privateKey, string subject, RsaKeyParameters publicKey, string hashName)
        {
            string hash = hashName.Replace("-", "").ToUpperInvariant();
            var request = new Pkcs10CertificationRequestDelaySigned(hash + "WITHRSA", new X509Name(subject), publicKey, null);
            byte[] signature = session.Sign(session.Factories.MechanismFactory.Create(_signMechanisms[hash]), privateKey, request.GetDataToSign());
            request.SignRequest(signature);
            return request.GetEncoded();
        }
    }
}
