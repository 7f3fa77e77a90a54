/*
 * Checks a certificate's revocation status over OCSP on a background thread and reports the
 * outcome as dialogs on a CertificatePane. Check starts a worker thread that stores its arguments
 * and runs HandleCheckOcsp. HandleCheckOcsp finds the issuing CA certificate, reads the responder
 * URL from the certificate, queries the responder and maps the returned status to a dialog type,
 * title and message. Each step that fails shows an error dialog and ends the check.
 */
using System;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using log4net;
using PriroBex.Models;
using System.Windows;
using Language;
using TokenManager.Util.CertUtil;
using TokenManager.Util;

namespace PriroBex.Common
{
    /// <summary>
    /// The certificate and the pane live in thread-static fields, set by each worker thread for
    /// itself, so a second Check call leaves an earlier check's certificate and pane alone.
    /// </summary>
    public class OcspChecker
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        [ThreadStatic]
        private static X509Certificate2 _cert = null;
        [ThreadStatic]
        private static CertificatePane _container = null;

        public static void Check(X509Certificate2 cert, CertificatePane con)
        {
            // The fields are assigned inside the lambda, on the new thread, because thread-static
            // values set on the calling thread would not be visible to the worker.
            Thread thread = new Thread(() => { _container = con; _cert = cert; HandleCheckOcsp(); });
            thread.Start();
        }
        private static void HandleCheckOcsp()
        {
            LanguageUtil languageUtil = LanguageUtil.GetInstance();
            if (_cert == null)
            {
                _log.Error("Certificate null");
                return;
            }
            _log.Info("CheckOcsp: Get revoccation information for cert=" + _cert.Subject);
            // The issuer certificate is passed to the validator with the serial number; when it
            // cannot be found no query is sent.
            X509Certificate2 caCert = CertificateUtil.GetCACertificate(_cert);
            if (caCert == null)
            {
                string caNotFound = LanguageUtil.GetInstance().GetValue(LanguageKey.CA_CERT_NOT_FOUND);
                _container.ShowDialog(MessageDialog.ERROR_MESSAGE, caNotFound, "CA_CERT_NOT_FOUND");
                return;
            }
            var ocspUri = BouncyCastleHelper.GetOcspUrl(_cert);
            _log.Info("Certificate ocsp responder=" + ocspUri);
            if (String.IsNullOrEmpty(ocspUri))
            {
                string uriNotFound = LanguageUtil.GetInstance().GetValue(LanguageKey.OCSP_URI_NOT_FOUND);
                _container.ShowDialog(MessageDialog.ERROR_MESSAGE, uriNotFound, "OCSP_URI_NOT_FOUND");
                return;
            }
            // The starting value is never read: the validator either overwrites it or throws, and
            // the catch block returns.
            Int32 status = 2;
            try
            {
                status = OcspValidator._check(_cert.SerialNumber, caCert, ocspUri);
            }
            catch (Exception e)
            {
                // The exception's message is appended directly after the localized prefix.
                string errorContent = LanguageUtil.GetInstance().GetValue(LanguageKey.ERROR_ON_CHECKOCSP) + e.Message;
                _container.ShowDialog(MessageDialog.ERROR_MESSAGE, errorContent, "INTERNAL_ERROR");
                return;
            }
            string title = "";
            string message = "";
            string dialogType = MessageDialog.INFO_MESSAGE;
            // Status 3 is reported under the check-error title as an error; 0 gives an info dialog
            // and any other value an error dialog, both under the certificate-status title. All
            // three take their message from OcspValidator.GetMessage.
            if (3 != status)
            {
                title = LanguageUtil.GetInstance().GetValue(LanguageKey.CERT_STATUS);
                message = OcspValidator.GetMessage(status);
                if (status == 0)
                {
                    dialogType = MessageDialog.INFO_MESSAGE;
                }
                else
                {
                    dialogType = MessageDialog.ERROR_MESSAGE;
                }
            } else
            {
                title = LanguageUtil.GetInstance().GetValue(LanguageKey.ERROR_ON_CHECKOCSP);
                message = OcspValidator.GetMessage(status);
                dialogType = MessageDialog.ERROR_MESSAGE;
            }

            // Unlike the failure paths, which pass localized text and then a code string, this
            // call passes the title and then the status message.
            _container.ShowDialog(dialogType, title, message);
        }
    }
}
