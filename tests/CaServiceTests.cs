/*
 * Exercises the CA client's renewal, validity, unlock-code, customer-info and notification calls
 * together with the token helpers, in the sequence the application's handlers use them. Every test
 * shares one static client and the StandIns token serial, PIN and first certificate.
 * RequestRenewal is the common first step: it builds a PKCS#10 request signed with the old
 * certificate's key, asks the CA for its service packs, and submits the first pack and validity.
 * Tests then approve the request through StandIns.Approve and follow its status from PENDING
 * through APPROVED to DONE, undoing token changes before they finish.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using TokenManager.EntityService;
using TokenManager.Pkcs11Service;
using Xunit;

namespace Tests
{
    // Renewal, validity, unlock by code, customer details and notifications: NorvovanCAClientWS
    // and the token layer in the order the program's handlers call them, against the FrontendWS
    // stand-in.
    public class CaServiceTests
    {
        /// <summary>
        /// GetInstance(false) gives the client that reaches the running service; GetInstance(true),
        /// used in ErrorsTheHandlersBranchOn, gives one whose calls return null.
        /// </summary>
        private static readonly NorvovanCAClientWS Ca = NorvovanCAClientWS.GetInstance(false);

        /// <summary>
        /// _requestRenewCertChild then SelectServicePack._sendRequest.
        /// </summary>
        private static string RequestRenewal(X509Certificate2 cert)
        {
            // The DNS-name form of the subject is both the CN of the request and the name field
            // sent with the renewal.
            string subject = cert.GetNameInfo(X509NameType.DnsName, false);
            // Passing the old certificate's raw data makes the request come from the key already
            // paired with it on the token, so no new key pair exists yet.
            string csr = Pkcs11Util.GetPkcs10WellformBase64(Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=" + subject, "SHA1", cert.RawData));
            // The answer is JSON with validatyTime, certProfile and customer sections; the first
            // entry of each list is taken, so an empty list throws here and the test fails instead
            // of submitting blank fields.
            var packs = JObject.Parse(Ca.GetValidityTimeByTM(StandIns.TokenSerial, cert.SerialNumber, csr));
            // Returns the service's status string for the new request.
            return Ca.RequestRenewCertificate(new RenewCertParameter
            {
                tokenserial = StandIns.TokenSerial,
                certserial = cert.SerialNumber,
                csr = csr,
                validatytime = (string)packs["validatyTime"]["listValidity"][0]["value"],
                certProfileId = (string)packs["certProfile"]["listCertificateProfile"][0]["id"],
                certProfileName = (string)packs["certProfile"]["listCertificateProfile"][0]["name"],
                name = subject,
                phone = (string)packs["customer"]["cstmrMobileNumber"],
                email = (string)packs["customer"]["cstmrEmail"]
            });
        }

        [Fact]
        public void RenewalRequestWaitsForTheOperator()
        {
            var cert = StandIns.FirstCertificate();
            // A new request stays PENDING until something approves it on the CA side.
            Assert.Equal("PENDING", RequestRenewal(cert));
            Assert.Equal("PENDING", Ca.CheckRenewRequestStatus(StandIns.TokenSerial, cert.SerialNumber));
            // Download is refused with ERR_REQUEST_NOT_APPROVED before approval, so the CN and
            // hash of this request do not matter.
            Assert.Equal("ERR_REQUEST_NOT_APPROVED", Ca.GetnewCertificate(StandIns.TokenSerial, cert.SerialNumber, Pkcs11Util.GetPkcs10WellformBase64(
                Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=x", "SHA256", cert.RawData))));
        }

        [Fact]
        public void StartUpCheckSeesTheApproval()
        {
            var cert = StandIns.FirstCertificate();
            RequestRenewal(cert);
            // Approval happens on the CA side only, so the client sees it solely through
            // CheckRenewRequestStatus; one approved certificate among all those with keys is
            // enough.
            StandIns.Approve(cert.SerialNumber);
            // _checkRenewStatus
            Assert.Contains(TokenCertificateUtil.ListAllCertwithKeys(), c => Ca.CheckRenewRequestStatus(StandIns.TokenSerial, c.SerialNumber) == "APPROVED");
        }

        [Fact]
        public void ApprovedRenewalIsDownloadedOntoTheToken()
        {
            var old = StandIns.FirstCertificate();
            RequestRenewal(old);
            StandIns.Approve(old.SerialNumber);
            Assert.Equal("APPROVED", Ca.CheckRenewRequestStatus(StandIns.TokenSerial, old.SerialNumber));

            // _checkAndDownloadCertChild, keeping the old certificate
            string dnsName = old.GetNameInfo(X509NameType.DnsName, false);
            // No key pair labelled with the DNS name should be waiting yet; the out value is
            // replaced on the next line by a freshly generated request.
            Assert.False(TokenKeyUtil.IsContainCthDTKeypair(StandIns.UserPin, dnsName, out byte[] csr));
            // The new key pair keeps the old key's size, e.g. 2048 bits stays 2048, and carries
            // the DNS name as its label so ImportCertificate can pair the certificate with it.
            csr = TokenKeyUtil.GenKeypairAndGetPkcs10(StandIns.UserPin, old.PublicKey.Key.KeySize, "CN=" + dnsName, dnsName);
            string response = Ca.GetnewCertificate(StandIns.TokenSerial, old.SerialNumber, Pkcs11Util.GetPkcs10WellformBase64(csr));
            // A successful answer is the renewed certificate as Base64 DER; an ERR_ code is not
            // valid Base64, so FromBase64String would throw.
            var renewed = new X509Certificate2(Convert.FromBase64String(response));
            // 0 means the certificate was stored beside the waiting key pair.
            Assert.Equal(0, TokenKeyUtil.ImportCertificate(StandIns.UserPin, renewed, dnsName));
            try
            {
                Assert.Contains(TokenCertificateUtil.ListAllCertwithKeys(), c => c.Thumbprint == renewed.Thumbprint);
                Assert.Equal(dnsName, renewed.GetNameInfo(X509NameType.DnsName, false));
                Assert.True(renewed.NotAfter > old.NotAfter);
                // Once the new certificate has been downloaded, the request moves from APPROVED to
                // DONE.
                Assert.Equal("DONE", Ca.CheckRenewRequestStatus(StandIns.TokenSerial, old.SerialNumber));
                // The CA counts the old certificate valid until the renewed one ends.
                Assert.Equal(renewed.NotAfter.ToString("yyyy-MM-dd HH:mm:ss"), Ca.GetRealTimeCerts(old.SerialNumber));
            }
            finally
            {
                // Keys go first and then the certificate, leaving only the original certificate
                // for the other tests.
                Pkcs11Util.RemoveOldKeys(StandIns.UserPin, renewed);
                Pkcs11Util.RemoveOldCert(StandIns.UserPin, renewed);
            }
        }

        [Fact]
        public void ValidityOfACertificateNotRenewed()
        {
            // Issued directly through StandIns.Issue, this certificate has no renewal behind it,
            // so the CA reports NOT_OVERTIME.
            byte[] csr = Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=Validity", "SHA256", StandIns.FirstCertificate().RawData);
            var cert = StandIns.Issue(Pkcs11Util.GetPkcs10WellformBase64(csr), "/CN=Validity");
            Assert.Equal("NOT_OVERTIME", Ca.GetRealTimeCerts(cert.SerialNumber));
            // A serial the CA never issued gives ERR_CERT_NOT_FOUND.
            Assert.Equal("ERR_CERT_NOT_FOUND", Ca.GetRealTimeCerts("ABCDEF0123"));
        }

        [Fact]
        public void UnlockCodeFromTheMailUnlocksThePin()
        {
            var cert = StandIns.FirstCertificate();
            Assert.Equal("OK", Ca.RequestUnlockPIN(StandIns.TokenSerial, cert.SerialNumber));
            // The service appends each unlock mail to mail.log, so the last line is the newest.
            string mail = File.ReadAllLines(Path.Combine(StandIns.Run, "mail.log")).Last();
            string code = Regex.Match(mail, "unlock code: ([0-9]+)").Groups[1].Value;
            // A code certainly different from the real one: 000000, or 999999 when the real code
            // happens to be 000000.
            Assert.Equal("ERR_INVALID_CODE", Ca.UnlockPin("000000" == code ? "999999" : "000000"));

            // A valid code is answered with the SO PIN itself.
            string soPin = Ca.UnlockPin(code);
            Assert.Equal(StandIns.SoPin, soPin);
            // A code works once; reusing it gives ERR_INVALID_CODE.
            Assert.Equal("ERR_INVALID_CODE", Ca.UnlockPin(code));
            // Moving the user PIN away from StandIns.UserPin shows that the SO PIN's reset works
            // whatever the current PIN is, after which the original PIN is set back from the
            // default.
            Assert.Equal(0, Pkcs11Util.ResetUserPin(StandIns.UserPin, "22222222"));
            Pkcs11Util.UnlockPin(soPin, out string defaultPin);
            Assert.Equal(0, Pkcs11Util.ResetUserPin(defaultPin, StandIns.UserPin));
        }

        [Fact]
        public void CustomerUpdateIsSeenByTheNextRenewal()
        {
            var cert = StandIns.FirstCertificate();
            string csr = Pkcs11Util.GetPkcs10WellformBase64(Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=x", "SHA1", cert.RawData));
            // The address is validated; a malformed one gives ERR_INVALID_CUSTOMER_INFO and
            // nothing is stored.
            Assert.Equal("ERR_INVALID_CUSTOMER_INFO", Ca.UpdateCustomerInfo(StandIns.TokenSerial, cert.SerialNumber, "not-an-email", "0912345678"));
            Assert.Equal("OK", Ca.UpdateCustomerInfo(StandIns.TokenSerial, cert.SerialNumber, "giamdoc@norvovan-test.vn", "0912345678"));
            // The next service-pack answer carries the updated customer details, which
            // RequestRenewal would then send.
            var customer = JObject.Parse(Ca.GetValidityTimeByTM(StandIns.TokenSerial, cert.SerialNumber, csr))["customer"];
            Assert.Equal("giamdoc@norvovan-test.vn", (string)customer["cstmrEmail"]);
            Assert.Equal("0912345678", (string)customer["cstmrMobileNumber"]);
        }

        [Fact]
        public void NotificationsOfTheToken()
        {
            // The service holds two notifications for this token.
            var notifications = JArray.Parse(Ca.GetNotifications(StandIns.TokenSerial));
            Assert.Equal(2, notifications.Count);
            Assert.Equal("ERR_TOKEN_NOT_FOUND", Ca.GetNotifications("0000"));
        }

        [Fact]
        public void ErrorsTheHandlersBranchOn()
        {
            // Unknown tokens give ERR_TOKEN_NOT_FOUND, while an unreachable service gives null
            // rather than an error code.
            var cert = StandIns.FirstCertificate();
            Assert.Equal("ERR_TOKEN_NOT_FOUND", Ca.CheckRenewRequestStatus("0000", cert.SerialNumber));
            // A service that is down
            Assert.Null(NorvovanCAClientWS.GetInstance(true).CheckRenewRequestStatus(StandIns.TokenSerial, cert.SerialNumber));
        }
    }
}
