/*
 * Exercises the token layer directly on the SoftHSM2 token kept under StandIns.Run: finding it,
 * noticing it unplugged, hardware details, PIN check, change and SO unlock, renewal requests
 * signed by the old key, and the life of a new key pair from generation to import or rollback. PIN
 * tests always put StandIns.UserPin back, so later tests can still log in. Return codes are
 * compared as the tests find them: 0 for success, -2 for a wrong PIN, -1 for a certificate with no
 * key to pair.
 */
using System.IO;
using System.Linq;
using Org.BouncyCastle.Pkcs;
using TokenManager.Pkcs11Service;
using Xunit;

namespace Tests
{
    // Finding and unplugging the token, renewal keys, PIN unlock and change, token information,
    // on the SoftHSM2 stand-in token.
    public class TokenTests
    {
        [Fact]
        public void TokenIsFoundWithItsCertificateAndKey()
        {
            var token = TokenConnector.GetInstance().GetTokenInfo();
            Assert.Equal("NORVOVAN Token", token.Name);
            // A freshly set up token is not locked.
            Assert.False(TokenConnector.IsLocked());
            var cert = StandIns.FirstCertificate();
            Assert.Contains("CÔNG TY TNHH NORVOVAN TEST", cert.Subject);
            Assert.Contains(TokenCertificateUtil.ListAllCertwithKeys(), c => c.Thumbprint == cert.Thumbprint);
        }

        [Fact]
        public void PulledTokenIsUnpluggedAndReconnects()
        {
            Assert.NotNull(TokenConnector.GetInstance());
            Assert.False(TokenConnector.IsTokenUnplugged());
            string tokens = Path.Combine(StandIns.Run, "tokens"), away = tokens + ".away";
            // Moving the tokens directory away makes the token look unplugged; it is moved back in
            // finally.
            Directory.Move(tokens, away);
            try
            {
                Assert.True(TokenConnector.IsTokenUnplugged());
            }
            finally
            {
                Directory.Move(away, tokens);
            }
            // After DisconnectToken the token counts as unplugged until GetInstance connects
            // again.
            TokenConnector.DisconnectToken();
            Assert.True(TokenConnector.IsTokenUnplugged());
            Assert.Equal("NORVOVAN Token", TokenConnector.GetInstance().GetTokenInfo().Name);
            Assert.False(TokenConnector.IsTokenUnplugged());
        }

        [Fact]
        public void HardwareInfoComesFromTheToken()
        {
            var info = TokenConnector.GetInstance().GetHardwareInfo();
            Assert.Equal("NORVOVAN Token", info.Label);
            Assert.Equal("SoftHSM project", info.Manufactor);
            Assert.Equal("SoftHSM v2", info.Model);
            // The serial is 16 lowercase hex digits.
            Assert.Matches("^[0-9a-f]{16}$", info.SerialNumber);
            Assert.False(string.IsNullOrEmpty(info.HardwareVersion));
            Assert.Matches("^[0-9]+$", info.PrivateMemFree);
        }

        [Fact]
        public void ChangePinNeedsTheCurrentPin()
        {
            // A wrong PIN is rejected with -2 both by the check and by a change attempt.
            Assert.Equal(-2, Pkcs11Util.CheckUserPin("00000000"));
            Assert.Equal(-2, Pkcs11Util.ResetUserPin("00000000", "22222222"));
            Assert.Equal(0, Pkcs11Util.ResetUserPin(StandIns.UserPin, "22222222"));
            try
            {
                Assert.Equal(0, Pkcs11Util.CheckUserPin("22222222"));
                Assert.Equal(-2, Pkcs11Util.CheckUserPin(StandIns.UserPin));
            }
            finally
            {
                // The restore is asserted so a failed restore shows up here rather than in later
                // tests.
                Assert.Equal(0, Pkcs11Util.ResetUserPin("22222222", StandIns.UserPin));
            }
        }

        [Fact]
        public void PinIsStillCheckedWhileAUserSessionIsLeftOpen()
        {
            var connector = TokenConnector.GetInstance();
            // An open user session, or two at once, does not stop CheckUserPin from rejecting a
            // wrong PIN or accepting the right one.
            using (connector.OpenUserSession(StandIns.UserPin))
            {
                Assert.Equal(-2, Pkcs11Util.CheckUserPin("00000000"));
            }
            using (connector.OpenUserSession(StandIns.UserPin))
            using (connector.OpenUserSession(StandIns.UserPin))
            {
                Assert.Equal(0, Pkcs11Util.CheckUserPin(StandIns.UserPin));
            }
            using (connector.OpenUserSession(StandIns.UserPin))
            {
                // A wrong SO PIN makes UnlockPin throw.
                Assert.ThrowsAny<System.Exception>(() => Pkcs11Util.UnlockPin("00000000", out _));
            }
            using (connector.OpenUserSession(StandIns.UserPin))
            {
                // UnlockPin resets the user PIN to the default, which is then changed back.
                Pkcs11Util.UnlockPin(StandIns.SoPin, out string defaultPin);
                Assert.Equal(0, Pkcs11Util.CheckUserPin(defaultPin));
                Assert.Equal(0, Pkcs11Util.ResetUserPin(defaultPin, StandIns.UserPin));
            }
        }

        [Fact]
        public void SoPinResetsTheUserPinToTheDefault()
        {
            Assert.Equal(0, Pkcs11Util.ResetUserPin(StandIns.UserPin, "22222222"));
            Assert.ThrowsAny<System.Exception>(() => Pkcs11Util.UnlockPin("00000000", out _));
            Pkcs11Util.UnlockPin(StandIns.SoPin, out string defaultPin);
            // The default PIN after an SO unlock is 11111111.
            Assert.Equal("11111111", defaultPin);
            Assert.Equal(0, Pkcs11Util.ResetUserPin(defaultPin, StandIns.UserPin));
        }

        [Fact]
        public void RenewalRequestIsSignedByTheOldKey()
        {
            var old = StandIns.FirstCertificate();
            // Passing the old certificate's raw data makes the request come from the old key,
            // which the verification below confirms.
            byte[] csr = Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=CÔNG TY TNHH NORVOVAN TEST", "SHA1", old.RawData);
            var request = new Pkcs10CertificationRequest(csr);
            Assert.True(request.Verify(PublicKeyOf(old)));
            Assert.Equal("CN=CÔNG TY TNHH NORVOVAN TEST", request.GetCertificationRequestInfo().Subject.ToString());
            // The PEM form starts with the request header and a newline.
            Assert.StartsWith("-----BEGIN CERTIFICATE REQUEST-----\n", Pkcs11Util.GetPkcs10WellformBase64(csr));
        }

        [Fact]
        public void NewKeyPairWaitsForItsCertificateUntilRolledBack()
        {
            // A key pair without a certificate waits under its label, and IsContainCthDTKeypair
            // returns the same request bytes for it.
            byte[] csr = TokenKeyUtil.GenKeypairAndGetPkcs10(StandIns.UserPin, 1024, "CN=Rollback", "Rollback");
            Assert.True(TokenKeyUtil.IsContainCthDTKeypair(StandIns.UserPin, "Rollback", out byte[] waiting));
            Assert.Equal(csr, waiting);
            Assert.False(TokenKeyUtil.IsContainCthDTKeypair(StandIns.UserPin, "Other", out _));
            // ImportRollback removes the waiting key pair.
            TokenKeyUtil.ImportRollback(StandIns.UserPin);
            Assert.False(TokenKeyUtil.IsContainCthDTKeypair(StandIns.UserPin, "Rollback", out _));
        }

        [Fact]
        public void IssuedCertificateImportsBesideItsKeyAndCanBeRemoved()
        {
            // Count taken so the test can show it leaves no certificate behind.
            int before = TokenCertificateUtil.ListAllCertificates().Count;
            byte[] csr = TokenKeyUtil.GenKeypairAndGetPkcs10(StandIns.UserPin, 2048, "CN=Renewed", "Renewed");
            var cert = StandIns.Issue(Pkcs11Util.GetPkcs10WellformBase64(csr), "/CN=Renewed");
            Assert.Equal(0, TokenKeyUtil.ImportCertificate(StandIns.UserPin, cert, "Renewed"));
            Assert.Contains(TokenCertificateUtil.ListAllCertwithKeys(), c => c.Thumbprint == cert.Thumbprint);
            // Once its certificate is imported, the key pair no longer counts as waiting.
            Assert.False(TokenKeyUtil.IsContainCthDTKeypair(StandIns.UserPin, "Renewed", out _));

            // After its keys are removed the certificate is no longer listed with keys, and
            // importing it again returns -1.
            Pkcs11Util.RemoveOldKeys(StandIns.UserPin, cert);
            Assert.DoesNotContain(TokenCertificateUtil.ListAllCertwithKeys(), c => c.Thumbprint == cert.Thumbprint);
            Assert.Equal(-1, TokenKeyUtil.ImportCertificate(StandIns.UserPin, cert, "Renewed"));
            Pkcs11Util.RemoveOldCert(StandIns.UserPin, cert);
            Assert.Equal(before, TokenCertificateUtil.ListAllCertificates().Count);
        }

        private static Org.BouncyCastle.Crypto.AsymmetricKeyParameter PublicKeyOf(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            // The DER is parsed with BouncyCastle so the request can be verified with its key
            // type.
            return new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(cert.RawData).GetPublicKey();
        }
    }
}
