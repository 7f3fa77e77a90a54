/*
 * Checks one certificate's revocation status with an OCSP responder and maps the outcome to the
 * class's codes 0 to 3, and GetMessage gives the user text for each code. The certificate is
 * identified by the CA certificate and its serial, and the request is sent by HTTP POST. An answer
 * is accepted only if it is signed by the CA key, or by a certificate the CA key verifies, and it
 * contains an entry with exactly the requested certificate ID. Every exception along the way is
 * logged and returns 3.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using log4net;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;

namespace TokenManager.Util.CertUtil
{
    /// <summary>
    /// Asks an OCSP responder for a certificate's status: 0 good, 1 revoked, 2 unknown, 3 when
    /// the check itself failed (no answer, an unsuccessful or unsigned answer).
    /// </summary>
    public class OcspValidator
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(OcspValidator));

        /// <summary>
        /// serial is the certificate's serial number in hex, as X509Certificate2.SerialNumber
        /// gives it.
        /// </summary>
        public static int _check(string serial, X509Certificate2 caCert, string ocspUri)
        {
            try
            {
                var issuer = new X509CertificateParser().ReadCertificate(caCert.RawData);
                // CertificateID hashes the issuer's name and key with SHA-1. The serial is read as
                // base 16, so "0A1B" becomes 2587, and a serial that is not hex throws and leads
                // to 3.
                var id = new CertificateID(CertificateID.DigestSha1, issuer, new BigInteger(serial, 16));
                var generator = new OcspReqGenerator();
                generator.AddRequest(id);
                byte[] request = generator.Generate().GetEncoded();

                var http = (HttpWebRequest)WebRequest.Create(ocspUri);
                http.Method = "POST";
                http.ContentType = "application/ocsp-request";
                // ContentLength has to be set before GetRequestStream is called, and the DER
                // request is then written as the whole body.
                http.ContentLength = request.Length;
                using (Stream body = http.GetRequestStream())
                {
                    body.Write(request, 0, request.Length);
                }
                byte[] answer;
                // An HTTP error status makes GetResponse throw a WebException, which ends in the
                // catch and returns 3.
                using (var response = http.GetResponse())
                using (var memory = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(memory);
                    answer = memory.ToArray();
                }

                var ocspResp = new OcspResp(answer);
                // Statuses other than Successful carry no response body, so they are rejected
                // before GetResponseObject is called.
                if (ocspResp.Status != OcspRespStatus.Successful)
                {
                    _log.Error("OCSP responder answered status " + ocspResp.Status);
                    return 3;
                }
                var basic = (BasicOcspResp)ocspResp.GetResponseObject();
                // Signed by the CA itself, or by a responder certificate that the CA issued.
                bool signed = basic.Verify(issuer.GetPublicKey())
                    || basic.GetCerts().Any(responder => _issuedBy(responder, issuer) && basic.Verify(responder.GetPublicKey()));
                // The entry must carry the same hash algorithm, issuer hashes and serial as the
                // request, so an answer about a different certificate gives null here.
                SingleResp single = basic.Responses.FirstOrDefault(r => r.GetCertID().Equals(id));
                if (!signed || single == null)
                {
                    _log.Error("OCSP answer is not signed by the CA or does not answer for " + serial);
                    return 3;
                }
                object status = single.GetCertStatus();
                // BouncyCastle reports a good status as null, which equals CertificateStatus.Good.
                // A RevokedStatus object gives 1, and anything else, such as UnknownStatus, gives
                // 2.
                if (status == CertificateStatus.Good)
                {
                    return 0;
                }
                return status is RevokedStatus ? 1 : 2;
            }
            catch (Exception e)
            {
                _log.Error("OCSP check failed: " + e.Message);
                return 3;
            }
        }

        /// <summary>
        /// The only test here is that the issuer's key verifies the candidate's signature, and any
        /// exception from Verify returns false.
        /// </summary>
        private static bool _issuedBy(Org.BouncyCastle.X509.X509Certificate cert, Org.BouncyCastle.X509.X509Certificate issuer)
        {
            try
            {
                cert.Verify(issuer.GetPublicKey());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Codes outside 0 to 3 get a generic unknown-error text.
        /// </summary>
        public static string GetMessage(int status)
        {
            switch (status)
            {
                case 0:
                    return "Chứng thư số đang hoạt động";
                case 1:
                    return "Chứng thư số đã bị thu hồi";
                case 2:
                    return "Không xác định được trạng thái của chứng thư số";
                case 3:
                    return "Không kiểm tra được trạng thái chứng thư số với máy chủ OCSP";
                default:
                    return "Lỗi không xác định";
            }
        }
    }
}
