/*
 * Plain data holder for one certificate's display fields: subject, issuer, validity window, serial
 * number, key usage, a display color and description, the X509Certificate2 object itself and an
 * integer Type set by callers.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace PriroBex.Models
{
    public class CertificateModel
    {
        public string Subject { get; set; }
        public string Issuer { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public string SerialNumber { get; set; }
        public String KeyUsage { get; set; }
        public string ValidityColor { get; set; }
        public string ValidityDesc { get; set; }
        public X509Certificate2 Content { get; set; }
        public int Type { get; set; }
    }
}
