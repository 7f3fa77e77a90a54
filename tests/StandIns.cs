using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using TokenManager.Pkcs11Service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the tests know of the stand-ins that stubs/standins.sh made: the token's PINs, its
    /// first certificate, and the test CA (driven through Debian's openssl).
    /// </summary>
    public static class StandIns
    {
        public const string UserPin = "12345678";
        public const string SoPin = "87654321";
        public static readonly string Run = Environment.GetEnvironmentVariable("TM_RUN");

        public static string TokenSerial => TokenConnector.GetInstance().GetHardwareInfo().SerialNumber;

        public static X509Certificate2 FirstCertificate()
        {
            return TokenCertificateUtil.ListAllCertificates().First(c => c.Issuer.Contains("NORVOVAN Test CA"));
        }

        public static string Openssl(string args)
        {
            var start = new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, "openssl " + args + ": " + error);
                return output;
            }
        }

        /// <summary>
        /// The CA operator approves the token's renewal request for the certificate.
        /// </summary>
        public static void Approve(string certSerial)
        {
            using (var web = new System.Net.WebClient())
            {
                web.UploadString($"http://127.0.0.1:5080/approve?tokenSerial={TokenSerial}&certSerial={certSerial}", "");
            }
        }

        /// <summary>
        /// The test CA issues a certificate for the request (PEM text) to the given subject;
        /// dates are more options of openssl ca (-startdate, -enddate, -days).
        /// </summary>
        public static X509Certificate2 Issue(string csrPem, string subject, string dates = "")
        {
            string csr = Path.Combine(Run, Guid.NewGuid() + ".csr"), crt = Path.ChangeExtension(csr, ".crt");
            File.WriteAllText(csr, csrPem);
            Openssl($"ca -batch -utf8 -config {Run}/ca/ca.cnf -in {csr} -out {crt} -subj \"{subject}\" {dates}");
            return new X509Certificate2(crt);
        }
    }
}
