/*
 * Checks OCSP lookups, issuer discovery and CA chain installation against the test CA whose root
 * and issuing certificates are read from the run folder. The OCSP tests issue a fresh certificate,
 * find its issuer with CertificateUtil.GetCACertificate and its responder with
 * BouncyCastleHelper.GetOcspUrl, then pass both to OcspValidator._check, whose integer result they
 * compare: 0 before revocation, 1 after, 2 when the CA and certificate do not match, 3 when no
 * responder answers. Tests that touch the CurrentUser stores remove what they added in finally
 * blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using TokenManager.CspService;
using TokenManager.Pkcs11Service;
using TokenManager.Util;
using TokenManager.Util.CertUtil;
using Xunit;

namespace Tests
{
    // OCSP status and the CA chain: the calls OcspChecker and _startUpAfterConnectedJobs make,
    // against the test CA.
    public class CertTests
    {
        /// <summary>
        /// Loaded once and shared by every test in the class.
        /// </summary>
        private static readonly X509Certificate2 Root = new X509Certificate2(Path.Combine(StandIns.Run, "ca", "root.cer"));
        private static readonly X509Certificate2 IssuingCa = new X509Certificate2(Path.Combine(StandIns.Run, "ca", "ca.cer"));

        [Fact]
        public void OcspAnswersGoodThenRevoked()
        {
            var first = StandIns.FirstCertificate();
            byte[] csr = Pkcs11Util.GeneratePkcs10(StandIns.UserPin, "CN=OCSP", "SHA256", first.RawData);
            var cert = StandIns.Issue(Pkcs11Util.GetPkcs10WellformBase64(csr), "/CN=OCSP");

            X509Certificate2 caCert = CertificateUtil.GetCACertificate(cert);
            string ocspUri = BouncyCastleHelper.GetOcspUrl(cert);
            // The issued certificate carries the local responder's address, while the root carries
            // none.
            Assert.Equal("http://127.0.0.1:5080/ocsp", ocspUri);
            Assert.Equal(0, OcspValidator._check(cert.SerialNumber, caCert, ocspUri));

            File.WriteAllBytes(Path.Combine(StandIns.Run, "revoke.cer"), cert.RawData);
            // Revocation goes through openssl ca on the CA database, after which the next _check
            // on the same serial returns 1.
            StandIns.Openssl($"ca -config {StandIns.Run}/ca/ca.cnf -revoke {StandIns.Run}/revoke.cer -inform DER");
            Assert.Equal(1, OcspValidator._check(cert.SerialNumber, caCert, ocspUri));
            // Each result code has its own message text.
            Assert.NotEqual(OcspValidator.GetMessage(0), OcspValidator.GetMessage(1));
        }

        [Fact]
        public void OcspCheckFailsWithoutAResponder()
        {
            Assert.Null(BouncyCastleHelper.GetOcspUrl(Root));
            // An address where no responder answers gives 3.
            Assert.Equal(3, OcspValidator._check(StandIns.FirstCertificate().SerialNumber, IssuingCa, "http://127.0.0.1:9/ocsp"));
            // The issuing CA's answer does not speak for another CA's certificates.
            Assert.Equal(2, OcspValidator._check(IssuingCa.SerialNumber, Root, "http://127.0.0.1:5080/ocsp"));
        }

        [Fact]
        public void IssuerComesFromTheStoreOrItsAddress()
        {
            // The first certificate's issuer resolves to the issuing CA without any store change.
            Assert.Equal(IssuingCa.Thumbprint, CertificateUtil.GetCACertificate(StandIns.FirstCertificate()).Thumbprint);
            // The root has no issuer available until it is in the CurrentUser Root store; once
            // added, GetCACertificate returns the root itself.
            Assert.Null(CertificateUtil.GetCACertificate(Root));
            using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(Root);
                try
                {
                    Assert.Equal(Root.Thumbprint, CertificateUtil.GetCACertificate(Root).Thumbprint);
                }
                finally
                {
                    // Removed in finally so a failed assertion does not leave the root trusted.
                    store.Remove(Root);
                }
            }
        }

        [Fact]
        public void CaChainIsInstalledOnce()
        {
            // Snapshot of both stores so cleanup removes only what CheckForCAChain added.
            var before = Thumbprints(StoreName.CertificateAuthority).Concat(Thumbprints(StoreName.Root)).ToList();
            try
            {
                CspUtil.CheckForCAChain();
                Assert.Contains(IssuingCa.Thumbprint, Thumbprints(StoreName.CertificateAuthority));
                Assert.Contains(Root.Thumbprint, Thumbprints(StoreName.Root));
                int count = Thumbprints(StoreName.CertificateAuthority).Count + Thumbprints(StoreName.Root).Count;
                // A second call must add nothing: the combined count stays the same.
                CspUtil.CheckForCAChain();
                Assert.Equal(count, Thumbprints(StoreName.CertificateAuthority).Count + Thumbprints(StoreName.Root).Count);
            }
            finally
            {
                foreach (var name in new[] { StoreName.CertificateAuthority, StoreName.Root })
                {
                    using (var store = new X509Store(name, StoreLocation.CurrentUser))
                    {
                        store.Open(OpenFlags.ReadWrite);
                        // The added certificates are collected into a list first, so removal runs
                        // over a fixed list.
                        foreach (var added in store.Certificates.Cast<X509Certificate2>().Where(c => !before.Contains(c.Thumbprint)).ToList())
                        {
                            store.Remove(added);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens read-only, so listing never changes the store.
        /// </summary>
        private static System.Collections.Generic.List<string> Thumbprints(StoreName name)
        {
            using (var store = new X509Store(name, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Cast<X509Certificate2>().Select(c => c.Thumbprint).ToList();
            }
        }
    }
}
