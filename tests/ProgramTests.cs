/*
 * Exercises the application's non-UI code: the certificate list view model, the service-pack and
 * news models built from CA answers, notification age texts, PKCS#12 import through P11Util, and
 * the mapping from service error codes to language texts. CA data comes from the shared client,
 * and token objects written here are removed in finally blocks. Texts are compared exactly as the
 * Vietnamese language resources return them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Language;
using Newtonsoft.Json;
using PriroBex.Common;
using PriroBex.Models;
using PriroBex.Test;
using TokenManager.Entities;
using TokenManager.EntityService;
using TokenManager.Pkcs11Service;
using Xunit;

namespace Tests
{
    // The program's own code that touches no WPF type: view models, notifications, the admin
    // tool's PKCS#12 import, error texts.
    public class ProgramTests
    {
        private static readonly NorvovanCAClientWS Ca = NorvovanCAClientWS.GetInstance(false);

        [Fact]
        public void CertificateListKeepsTheLatestPerSubjectAndColoursByExpiry()
        {
            var first = StandIns.FirstCertificate();
            string csr = Pkcs11Util.GetPkcs10WellformBase64(Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=x", "SHA256", first.RawData));
            // Three certificates from one request with different lifetimes: 500 days, 30 days, and
            // a fixed window already in the past.
            var later = StandIns.Issue(csr, "/C=VN/CN=CÔNG TY TNHH NORVOVAN TEST", "-days 500");
            var soon = StandIns.Issue(csr, "/CN=Soon", "-days 30");
            var expired = StandIns.Issue(csr, "/CN=Expired", "-startdate 20240101000000Z -enddate 20250101000000Z");
            var added = new[] { later, soon, expired };
            using (var session = TokenConnector.GetInstance().OpenUserSession(StandIns.UserPin))
            {
                foreach (var cert in added)
                {
                    // Only certificate objects are written, labelled ViewModel with id 1; no keys
                    // are added for them.
                    Pkcs11Util.CreateCertificateObject(session, cert.RawData, "ViewModel", new byte[] { 1 });
                }
                session.Logout();
            }
            try
            {
                var certs = new CertificateViewModel().Certs;
                // The first certificate has this subject too, so Single passes only because the
                // view model keeps one certificate per subject, the one that ends latest.
                var company = Assert.Single(certs, c => c.Subject == "CÔNG TY TNHH NORVOVAN TEST");
                Assert.Equal(later.SerialNumber, company.SerialNumber);
                // Colour follows remaining validity: white for far off, #FF9100 for 30 days,
                // #FF0033 once expired.
                Assert.Equal("white", company.ValidityColor);
                Assert.Equal("#FF9100", certs.Single(c => c.Subject == "Soon").ValidityColor);
                var old = certs.Single(c => c.Subject == "Expired");
                Assert.Equal("#FF0033", old.ValidityColor);
                Assert.Equal(" (Đã hết hạn)", old.ValidityDesc);
                // Issuer text gets a label prefix before the issuer's name.
                Assert.StartsWith("Cấp bởi: NORVOVAN Test CA", company.Issuer);
                Assert.Contains("Digital Signature", company.KeyUsage);
            }
            finally
            {
                foreach (var cert in added)
                {
                    // Certificates are removed even when an assertion fails, since they would
                    // change the list seen by other tests.
                    Pkcs11Util.RemoveOldCert(StandIns.UserPin, cert);
                }
            }
        }

        [Fact]
        public void ServicePacksFromTheCaAnswer()
        {
            var cert = StandIns.FirstCertificate();
            string csr = Pkcs11Util.GetPkcs10WellformBase64(Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=x", "SHA1", cert.RawData));
            // The same JSON RequestRenewal reads, here deserialized into ServicePackResponse as
            // the pack selection window receives it.
            var answer = JsonConvert.DeserializeObject<ServicePackResponse>(Ca.GetValidityTimeByTM(StandIns.TokenSerial, cert.SerialNumber, csr));
            var model = new SelectServicePackModel(answer);
            // Pack items take their values from the certificate profile ids and their display text
            // from the profile names.
            Assert.Equal(new[] { "1", "2" }, model.ServicePackItems.Select(i => i.Value));
            Assert.Equal("Chứng thư số doanh nghiệp", model.ServicePackItems[0].DisplayText);
            Assert.Equal(new[] { "1 năm", "2 năm", "3 năm" }, model.ValidityTimeImtes.Select(i => i.DisplayText));
            Assert.Equal("12", model.ValidityTimeImtes[0].Value);
            Assert.Matches("^[0-9]+$", model.CustomerPhone);
            Assert.Contains("@", model.CustomerEmail);
            Assert.Equal("Thời hạn gia hạn", model.SelectTimeLabel);
        }

        [Fact]
        public void NotificationsAsTheNewsPaneShowsThem()
        {
            // _getServerNotifications
            var items = JsonConvert.DeserializeObject<List<ServerNotification>>(Ca.GetNotifications(StandIns.TokenSerial));
            var news = new NewsViewModel(items);
            // Notification 1 is plain text and notification 2 is HTML.
            var text = news.Items.Single(n => n.id == "1");
            var html = news.Items.Single(n => n.id == "2");
            Assert.False(text.IsHtml());
            // A plain text description is its first 14 space-separated words followed by " ...".
            Assert.Equal(string.Join(" ", text.content.Split(' ').Take(14)) + " ...", text.Description);
            Assert.Equal(text.content, text.Content);
            Assert.True(html.IsHtml());
            // An HTML description is its name followed by "...", and its content is wrapped in a
            // page starting with <html>.
            Assert.Equal(html.name + "...", html.Description);
            Assert.Contains(html.content, html.Content);
            Assert.StartsWith("<html>", html.Content);
        }

        /// <summary>
        /// Each row gives the age in seconds and the expected text; e.g. 100 days gives 3 months,
        /// 800 days gives 2 years, and an hour in the future gives an empty text.
        /// </summary>
        [Theory]
        [InlineData(30, "Vừa xong")]
        [InlineData(90, "Khoảng 1 phút trước")]
        [InlineData(600, "10 phút trước")]
        [InlineData(3600, "Khoảng 1 giờ trước")]
        [InlineData(5 * 3600, "5 giờ trước")]
        [InlineData(30 * 3600, "Hôm qua")]
        [InlineData(10 * 86400, "10 ngày trước")]
        [InlineData(100 * 86400, "3 tháng trước")]
        [InlineData(800 * 86400, "2 năm trước")]
        [InlineData(-3600, "")]
        public void NotificationTimeBands(int secondsAgo, string expected)
        {
            // The time is written in local time as yyyy-MM-dd HH:mm:ss, the form TimeText parses.
            var notification = new ServerNotification { time = DateTime.Now.AddSeconds(-secondsAgo).ToString("yyyy-MM-dd HH:mm:ss") };
            Assert.Equal(expected, notification.TimeText);
            // A time that cannot be parsed also gives an empty text rather than an exception.
            Assert.Equal("", new ServerNotification { time = "not a time" }.TimeText);
        }

        [Fact]
        public void AdminToolImportsAPkcs12File()
        {
            string key = Path.Combine(StandIns.Run, "p12.key"), csr = Path.Combine(StandIns.Run, "p12.csr");
            string crt = Path.Combine(StandIns.Run, "p12.crt"), p12 = Path.Combine(StandIns.Run, "p12.p12");
            // The key is written unencrypted (-nodes) so it can go into the PKCS#12 file with only
            // the export password.
            StandIns.Openssl($"req -newkey rsa:2048 -nodes -keyout {key} -out {csr} -subj /CN=P12");
            var cert = StandIns.Issue(File.ReadAllText(csr), "/CN=P12");
            // The issued certificate is written as PEM for openssl pkcs12.
            File.WriteAllText(crt, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(cert.RawData) + "\n-----END CERTIFICATE-----\n");
            StandIns.Openssl($"pkcs12 -export -inkey {key} -in {crt} -passout pass:secret -out {p12}");
            string data = Convert.ToBase64String(File.ReadAllBytes(p12));

            // The admin tool connects the module and slot that were typed, then logs in.
            var connector = TokenConnector.GetInstance(new Token { Provider = "/usr/lib/softhsm/libsofthsm2.so", SlotIndex = 0 });
            using (var session = connector.OpenUserSession(StandIns.UserPin))
            {
                // A wrong password returns 1 and imports nothing, and the message for 1 mentions
                // the password.
                int wrong = P11Util.ImportP12Data(session, data, "wrong");
                Assert.Equal(1, wrong);
                Assert.Contains("password", P11Util.GetErrorMessage(wrong));
                Assert.Equal(0, P11Util.ImportP12Data(session, data, "secret"));
                session.Logout();
            }
            try
            {
                // The imported certificate must appear among those with a matching key, showing
                // the private key came across as well.
                Assert.Contains(TokenCertificateUtil.ListAllCertwithKeys(), c => c.Thumbprint == cert.Thumbprint);
            }
            finally
            {
                // Keys first, then the certificate, as in the renewal cleanup.
                Pkcs11Util.RemoveOldKeys(StandIns.UserPin, cert);
                Pkcs11Util.RemoveOldCert(StandIns.UserPin, cert);
            }
        }

        [Fact]
        public void ErrorCodesBecomeTexts()
        {
            // An unknown key gives null from the language table.
            Assert.Null(LanguageUtil.GetInstance().GetValue("NO_SUCH_KEY"));
            // Unknown or null service codes fall back to the generic text.
            Assert.Equal("Lỗi không xác định", NorvovanCAClientWSUtil.GetServiceErrorMessage("ERR_NOT_KNOWN_HERE"));
            Assert.Equal("Lỗi không xác định", NorvovanCAClientWSUtil.GetServiceErrorMessage(null));
            // The codes the CA service answers have texts of their own.
            Assert.Equal(LanguageUtil.GetInstance().GetValue("ERR_INVALID_CODE"), NorvovanCAClientWSUtil.GetServiceErrorMessage(Ca.UnlockPin("000000")));
            // The status answered for an unknown serial, prefixed with RENEW_, must have a text in
            // the language table.
            Assert.False(string.IsNullOrEmpty(LanguageUtil.GetInstance().GetValue("RENEW_" + Ca.CheckRenewRequestStatus(StandIns.TokenSerial, "ABCDEF"))));
        }
    }
}
