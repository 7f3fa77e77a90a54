/*
 * Writes a PKCS#12 key pair and its certificate onto a token as three PKCS#11 objects: an RSA
 * private key, its public key and the certificate. All three share one label and one ID.
 * ImportP12Data parses the data with BouncyCastle, picks the key, and creates the objects through
 * a session the caller has already logged in. GetErrorMessage turns the result code into English
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using log4net;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using TokenManager.Pkcs11Service;

namespace PriroBex.Test
{
    /// <summary>
    /// The admin tool's import of a PKCS#12 file (key pair and certificate) onto a token.
    /// </summary>
    public class P11Util
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(P11Util));

        /// <summary>
        /// Imports the file's first key entry through a logged-in session: 0 on success, 1 when
        /// the data or password is wrong, 2 when it holds no key, 3 for a key other than RSA,
        /// 4 when the token refuses the objects.
        /// </summary>
        public static int ImportP12Data(ISession session, string dataBase64, string password)
        {
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            try
            {
                // Surrounding whitespace is trimmed before base64 decoding, and a null password
                // counts as empty. Bad base64, a wrong password and corrupt data all land in the
                // catch as code 1.
                store.Load(new MemoryStream(Convert.FromBase64String(dataBase64.Trim())), (password ?? "").ToCharArray());
            }
            catch (Exception e)
            {
                _log.Error("Cannot read the PKCS#12 data: " + e.Message);
                return 1;
            }
            // Aliases are read in store order, and only the first entry holding a private key is
            // imported. Certificate-only entries are skipped.
            string alias = store.Aliases.FirstOrDefault(store.IsKeyEntry);
            if (alias == null)
            {
                return 2;
            }
            // Only a CRT-form RSA key passes, because the private object below needs P, Q, both
            // CRT exponents and the coefficient.
            var key = store.GetKey(alias).Key as RsaPrivateCrtKeyParameters;
            if (key == null)
            {
                return 3;
            }
            try
            {
                // ToByteArrayUnsigned drops the sign byte that a signed encoding adds when the top
                // bit is set.
                byte[] modulus = key.Modulus.ToByteArrayUnsigned();
                byte[] id;
                using (var sha1 = SHA1.Create())
                {
                    // The SHA-1 of the modulus becomes the common CKA_ID for the private key,
                    // public key and certificate, so the three can be paired on the token. The
                    // same key always yields the same 20-byte ID.
                    id = sha1.ComputeHash(modulus);
                }
                var factory = session.Factories.ObjectAttributeFactory;
                // The private key is stored on the token, needs a login to be seen, and cannot be
                // read out because it is sensitive. It may sign and decrypt.
                session.CreateObject(new List<IObjectAttribute>
                {
                    factory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY),
                    factory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA),
                    factory.Create(CKA.CKA_TOKEN, true),
                    factory.Create(CKA.CKA_PRIVATE, true),
                    factory.Create(CKA.CKA_SENSITIVE, true),
                    factory.Create(CKA.CKA_SIGN, true),
                    factory.Create(CKA.CKA_DECRYPT, true),
                    factory.Create(CKA.CKA_LABEL, alias),
                    factory.Create(CKA.CKA_ID, id),
                    factory.Create(CKA.CKA_MODULUS, modulus),
                    factory.Create(CKA.CKA_PUBLIC_EXPONENT, key.PublicExponent.ToByteArrayUnsigned()),
                    factory.Create(CKA.CKA_PRIVATE_EXPONENT, key.Exponent.ToByteArrayUnsigned()),
                    factory.Create(CKA.CKA_PRIME_1, key.P.ToByteArrayUnsigned()),
                    factory.Create(CKA.CKA_PRIME_2, key.Q.ToByteArrayUnsigned()),
                    factory.Create(CKA.CKA_EXPONENT_1, key.DP.ToByteArrayUnsigned()),
                    factory.Create(CKA.CKA_EXPONENT_2, key.DQ.ToByteArrayUnsigned()),
                    factory.Create(CKA.CKA_COEFFICIENT, key.QInv.ToByteArrayUnsigned())
                });
                // The public half is readable without a login and may verify and encrypt. It
                // carries only the modulus and the public exponent.
                session.CreateObject(new List<IObjectAttribute>
                {
                    factory.Create(CKA.CKA_CLASS, CKO.CKO_PUBLIC_KEY),
                    factory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA),
                    factory.Create(CKA.CKA_TOKEN, true),
                    factory.Create(CKA.CKA_PRIVATE, false),
                    factory.Create(CKA.CKA_VERIFY, true),
                    factory.Create(CKA.CKA_ENCRYPT, true),
                    factory.Create(CKA.CKA_LABEL, alias),
                    factory.Create(CKA.CKA_ID, id),
                    factory.Create(CKA.CKA_MODULUS, modulus),
                    factory.Create(CKA.CKA_PUBLIC_EXPONENT, key.PublicExponent.ToByteArrayUnsigned())
                });
                // The certificate under the same alias is written with the same label and ID. If
                // the alias has no certificate, the access throws, and this also yields 4.
                Pkcs11Util.CreateCertificateObject(session, store.GetCertificate(alias).Certificate.GetEncoded(), alias, id);
                return 0;
            }
            catch (Exception e)
            {
                _log.Error("The token refused the PKCS#12 objects: " + e.Message);
                return 4;
            }
        }

        public static string GetErrorMessage(int code)
        {
            // Maps the result codes to messages. Any code not listed returns "Unknown error.".
            switch (code)
            {
                case 0:
                    return "Import pkcs#12 file successfull.";
                case 1:
                    return "Cannot read the pkcs#12 file: wrong data or password.";
                case 2:
                    return "The pkcs#12 file holds no private key.";
                case 3:
                    return "Currently only RSA keys are supported.";
                case 4:
                    return "The token refused the key or the certificate.";
                case 5:
                    return "Cannot log in to the token.";
                default:
                    return "Unknown error.";
            }
        }
    }
}
