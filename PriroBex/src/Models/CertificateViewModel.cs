/*
 * Builds the certificate list and localized menu labels for the certificate view. The constructor
 * reads every certificate from the token, keeps one CertificateModel per subject DNS name,
 * preferring the latest expiry, and colours each by how near it is to expiring. Key usage text
 * comes from _getKeyUsage, which tests each flag through _keyUsageHasUsage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Language;
using TokenManager.Pkcs11Service;
using log4net;

namespace PriroBex.Models
{
    public class CertificateViewModel
    {
        public CertificateModel[] Certs { get; set; }
        public string MenuViewCert { get; set; }
        public string MenuViewSerial { get; set; }
        public string MenuCheckOcsp { get; set; }
        public string MenuRequestExtendCert { get; set; }
        public string MenuUpdateNewCert { get; set; }
        /// <summary>
        /// The logger is named after CertificateModel, so these entries are logged under that type
        /// rather than this one.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(CertificateModel));
        public CertificateViewModel()
        {
            var certs = new List<X509Certificate2>();
            // A failure while listing token certificates is logged and leaves the list empty, so
            // the view shows no certificates instead of the constructor throwing.
            try
            {
                certs = TokenCertificateUtil.ListAllCertificates();
            }
            catch (Exception e)
            {
                _log.Error(e);
            }
            // Keyed by subject DNS name; holds the newest certificate seen so far for each subject
            // and becomes Certs at the end.
            Dictionary<string, CertificateModel> mapSubjectAndValidTo = new Dictionary<string, CertificateModel>();
            List<CertificateModel> lstCert = new List<CertificateModel>();
            foreach (var cert in certs)
            {
                if (cert != null)
                {
                    // With false, GetNameInfo reads the subject rather than the issuer; the same
                    // call fills Subject below.
                    string subjectCN = cert.GetNameInfo(X509NameType.DnsName, false);
                    CertificateModel certOld;
                    // For a repeated subject, a later expiry replaces the stored entry and an
                    // equal or earlier one is skipped; two certificates for one subject expiring a
                    // year apart leave only the later one, whichever is listed first.
                    if (mapSubjectAndValidTo.ContainsKey(subjectCN) && mapSubjectAndValidTo.TryGetValue(
                        subjectCN, out certOld))
                    {
                        if (cert.NotAfter.CompareTo(certOld.ValidTo) > 0)
                        {
                            mapSubjectAndValidTo.Remove(subjectCN);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // The issuer text is the localized label, a colon and the issuer's DNS name,
                    // read with GetNameInfo(..., true).
                    var curCert = new CertificateModel()
                    {
                        Issuer = LanguageUtil.GetInstance().GetValue(LanguageKey.ISSUE_CERT) + ": " + cert.GetNameInfo(X509NameType.DnsName, true),
                        Subject = cert.GetNameInfo(X509NameType.DnsName, false),
                        ValidFrom = cert.NotBefore,
                        ValidTo = cert.NotAfter,
                        Content = cert,
                        ValidityColor = "white",
                        SerialNumber = cert.SerialNumber,
                        KeyUsage = _getKeyUsage(cert),
                        Type = 2
                    };
                    // Expired certificates get red and an expired note; under 90 days left, such
                    // as 89.5, gives orange and a near-expiry note; anything else stays white with
                    // no description.
                    if (curCert.ValidTo.CompareTo(DateTime.Now) < 0)
                    {
                        curCert.Type = 2;
                        curCert.ValidityColor = "#FF0033";
                        curCert.ValidityDesc = " (Đã hết hạn)";
                    }
                    else if ((curCert.ValidTo - DateTime.Now).TotalDays < 90)
                    {
                        curCert.ValidityColor = "#FF9100";
                        curCert.ValidityDesc = " (Sắp hết hạn)";

                    }
                    // Add cannot meet a duplicate key here, because any existing entry for this
                    // subject was removed above or the certificate was skipped.
                    mapSubjectAndValidTo.Add(subjectCN, curCert);
                    lstCert.Add(curCert);
                }
            }
            // Certs follows the dictionary's enumeration order, which is not guaranteed to match
            // the token's listing order.
            this.Certs = mapSubjectAndValidTo.Values.ToArray();
            this.MenuViewCert = LanguageUtil.GetInstance().GetValue(LanguageKey.MENU_VIEW_CERT);
            this.MenuViewSerial = LanguageUtil.GetInstance().GetValue(LanguageKey.MENU_VIEW_SERIAL);
            this.MenuCheckOcsp = LanguageUtil.GetInstance().GetValue(LanguageKey.MENU_OCSP_CHECK);
            this.MenuRequestExtendCert = LanguageUtil.GetInstance().GetValue(LanguageKey.MENU_REQ_EXTEND_CERT);
            this.MenuUpdateNewCert = LanguageUtil.GetInstance().GetValue(LanguageKey.UPDATE_NEW_CERT);
        }
        /// <summary>
        /// Appends a label for each allowed usage in a fixed order, each followed by a comma and
        /// space except Key Encipherment; DigitalSignature plus NonRepudiation alone gives "Digital
        /// Signature, Non repudiation, ". Certificates below version 3 list every label.
        /// </summary>
        private string _getKeyUsage(X509Certificate2 cert)
        {
            string result = "";
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.DigitalSignature))
            {
                result += "Digital Signature, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.NonRepudiation))
            {
                result += "Non repudiation, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.DataEncipherment))
            {
                result += "Data encypherment, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.CrlSign))
            {
                result += "CRL sign, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.DecipherOnly))
            {
                result += "Decipher only, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.EncipherOnly))
            {
                result += "Encipher only, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.KeyAgreement))
            {
                result += "Key Agreement, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.KeyCertSign))
            {
                result += "KeyCertSign, ";
            }
            if (_keyUsageHasUsage(cert, X509KeyUsageFlags.KeyEncipherment))
            {
                result += "Key Encipherment";
            }
            return result;
        }
        private bool _keyUsageHasUsage(X509Certificate2 c, X509KeyUsageFlags flag)
        {
            // Extensions exist only from X.509 version 3, so older certificates are treated as
            // allowing every usage.
            if (c.Version < 3)
            {
                return true;
            }
            // When several key usage extensions are present, only the first is consulted.
            var extensions = c.Extensions
                .OfType<X509KeyUsageExtension>()
                .ToList();
            if (!extensions.Any())
            {
                // RFC 5280 4.2.1.3
                // " When the keyUsage extension appears in a certificate, ... If the extension is present, then the
                // subject public key MUST NOT be used to verify signatures on certificates
                // or CRLs unless the corresponding keyCertSign or cRLSign bit is set."
                return flag != X509KeyUsageFlags.CrlSign && flag != X509KeyUsageFlags.KeyCertSign;
            }

            // RFC 3280 4.2.1.3
            // "When the keyUsage extension appears in a certificate, at
            // least one of the bits MUST be set to 1."
            return ((int)extensions[0].KeyUsages & (int)flag) > 0;
        }
    }
}
