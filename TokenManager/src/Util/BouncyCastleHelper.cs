using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace TokenManager.Util
{
    public class BouncyCastleHelper
    {
        /// <summary>
        /// The OCSP address in the certificate's authority-information-access extension; null
        /// when it has none.
        /// </summary>
        public static string GetOcspUrl(X509Certificate2 cert)
        {
            return GetAccessUrls(cert, AccessDescription.IdADOcsp).FirstOrDefault();
        }

        /// <summary>
        /// The addresses of one access method (OCSP, CA issuers) in the authority-information-access
        /// extension.
        /// </summary>
        public static List<string> GetAccessUrls(X509Certificate2 cert, DerObjectIdentifier method)
        {
            var bcCert = new X509CertificateParser().ReadCertificate(cert.RawData);
            Asn1OctetString value = bcCert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (value == null)
            {
                return new List<string>();
            }
            return AuthorityInformationAccess.GetInstance(Asn1Object.FromByteArray(value.GetOctets()))
                .GetAccessDescriptions()
                .Where(d => d.AccessMethod.Equals(method) && d.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                .Select(d => DerIA5String.GetInstance(d.AccessLocation.Name).GetString())
                .ToList();
        }
    }
}
