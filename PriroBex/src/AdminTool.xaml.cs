/*
 * Drives a token administration window over a PKCS#11 module: connect a module, log in with a user
 * PIN, import PKCS#12 data on a worker thread, list the token's private keys, and write an X.509
 * certificate next to its matching RSA private key. ConnectToken's dialog hands a TokenConnector
 * to _connectSuccess, which stores it in _connector and enables Login. LoginSlot's dialog hands
 * the PIN to _userPinCallBack, which stores it in _userPin and enables the import and load
 * buttons. So a module must be connected and a PIN entered before ImportPkcs12 or LoadPkcs11Object
 * can open a session from those two fields. Callbacks may arrive off the UI thread, so each UI
 * update is done directly or queued through the Dispatcher.
 */
using MaterialDesignThemes.Wpf;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TokenManager.Pkcs11Service;
using PriroBex.Common;
using PriroBex.Models;
using static PriroBex.Test.ObjectManagementModel;
using static PriroBex.Test.P12Input;

namespace PriroBex
{
    /// <summary>
    /// Interaction logic for AdminTool.xaml
    /// </summary>
    public partial class AdminTool : Window
    {
        /// <summary>
        /// Logger named after the declaring type; _importP12Handle uses it to record exceptions
        /// before turning them into an error code.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Instance of <code>TokenConnector</code>
        /// </summary>
        private TokenConnector _connector;

        /// <summary>
        /// The loading dialog currently on screen; it is closed by passing this same instance to
        /// CloseDialogCommand, so the field must still point at it when the close runs.
        /// </summary>
        private LoadingDialog _loading;

        private Test.P12Input _p12Dialog;

        /// <summary>
        /// Set by _inputP12Callback before the worker thread starts, and then read by that thread
        /// in _importP12Handle.
        /// </summary>
        private P12Data _p12Data;

        /// <summary>
        /// Sessions opened in _importP12Handle and LoadPkcs11Object log in with this value, so it
        /// must be set by _userPinCallBack first; the buttons that reach them are enabled only
        /// there.
        /// </summary>
        private string _userPin;

        public AdminTool()
        {
            InitializeComponent();
            // Loads log4net settings from the application configuration each time this window is
            // constructed.
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Import certificate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportCert(object sender, RoutedEventArgs e)
        {
            // Uses the singleton connector and a fixed PIN rather than _connector and _userPin;
            // the session is disposed when the using block ends, even if the import throws.
            using (var session = TokenConnector.GetInstance().OpenUserSession("12345678"))
            {

                
                // Base64 text decoded to the raw certificate bytes that ImportCertificate parses.
                byte[] cBuffer = Base64.Decode("MIIFwDCCA6igAwIBAgIQVAEBAfG9x9SMhZe2z/ZZrzANBgkqhkiG9w0BAQUFADBpMQswCQYDVQQGEwJWTjETMBEGA1UEChMKVk5QVCBHcm91cDEeMBwGA1UECxMVVk5QVC1DQSBUcnVzdCBOZXR3b3JrMSUwIwYDVQQDExxWTlBUIENlcnRpZmljYXRpb24gQXV0aG9yaXR5MB4XDTE4MDkxMDAxNTIxOVoXDTE5MTIxNjA2NTgwOFowgY0xCzAJBgNVBAYTAlZOMRIwEAYDVQQIDAlIw4AgVMSoTkgxEzARBgNVBAcMCk5naGkgWHXDom4xNTAzBgNVBAMMLEPDlE5HIFRZIEPhu5QgUEjhuqZOIEjhu5JORyBMQU0gWFXDgk4gVEjDgE5IMR4wHAYKCZImiZPyLGQBAQwOTVNUOjMwMDAzNTI5MzgwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBALNZzcVezxFUx+XsnVZucYA+Bnl3DwkncusE61lOX0fgMvwLzIKqjZDXVT0Ma3gi1UxbihKVNoIH7GzguJ0lSBcxCKwb7IpV4N++96YZtAva9h7yX/vNa+xDdZQXUZIFgVbejYf4O85/gk2acNgavpHVNODdVEmQIlMps5lFPHHlAgMBAAGjggHBMIIBvTBwBggrBgEFBQcBAQRkMGIwMgYIKwYBBQUHMAKGJmh0dHA6Ly9wdWIudm5wdC1jYS52bi9jZXJ0cy92bnB0Y2EuY2VyMCwGCCsGAQUFBzABhiBodHRwOi8vb2NzcC52bnB0LWNhLnZuL3Jlc3BvbmRlcjAdBgNVHQ4EFgQUbCuWkn4XqrS1Hm/reks6pGjOc/YwDAYDVR0TAQH/BAIwADAfBgNVHSMEGDAWgBQGacDV1QKKFY1Gfel84mgKVaxqrzBoBgNVHSAEYTBfMF0GDisGAQQBge0DAQEDAQEBMEswIgYIKwYBBQUHAgIwFh4UAE8ASQBEAC0AUwBUAC0AMQAuADAwJQYIKwYBBQUHAgEWGWh0dHA6Ly9wdWIudm5wdC1jYS52bi9ycGEwMQYDVR0fBCowKDAmoCSgIoYgaHR0cDovL2NybC52bnB0LWNhLnZuL3ZucHRjYS5jcmwwDgYDVR0PAQH/BAQDAgTwMCAGA1UdJQQZMBcGCisGAQQBgjcKAwwGCSqGSIb3LwEBBTAsBgNVHREEJTAjgSFob2FuZ3RodW9uZ2h1eWVuMjAwNkB5YWhvby5jb20udm4wDQYJKoZIhvcNAQEFBQADggIBABkZ6oH/XEGHiHjSrCGT5ao40s6tskL6jfpR/4sPrFKCFnnHMcUl97X0Pakz3aWNsdw/vqwz5zfqxNJ1dpRcZYx2iwBxknLllByJM86YUGYgAlYwqe5489+R0YdfYpquIzbaK57plbzXblXcBKbslrn+Y2hXfE4NeEW74FivIrG3puN/o3aJkZJl5r1NZybQLrDMJDSCFUtOizVQaPe1+9vfGUiqk/P/C7CRnu7IGUOwnKE0cSN6+uQxl30d1ALb5q6x7rlsGONBoz0wI7qQ0FfxIK03w9P/tUJWacR7G3snqkYW0Q6hZVkpbOxnm5CufsQrbvINcecWh78zVkkWoHxMuMz2gBFaKNhq43JpxkWPh6BraVVbrZ9sHTO6rHehcyQnd+5SlXKdzNlwGhL+1ZLscuB3QRKjtC/BayQw+7llrh9tc9ME5xuS5uxI/qTQU/6Guz+/B2V0nydo5z1/basqYxciNkqvQWuoYsTawTVUh6ye7o5hvTfT89dgHne8ziAd0StwQkYmCFyyzTpmBy5r5PoeBPFwiuv8KQRVuY8IiW1bjiZLYhXaVrcDnIofcJ3NyQJosyyVezmtIls1xo0z+bfRFSRGOqmBlCzsH8N1Hg2Rq/5eLz02Od0EpVScrdmK35N6XbVm044ehufDq0g1wzmUW/ehNV220TF5kAgw");
                ImportCertificate(session, cBuffer);
            }
        }

        /// <summary>
        /// Parses the certificate, finds the single RSA private key on the token whose modulus and
        /// public exponent equal the certificate's public key, and creates a persistent certificate
        /// object that reuses that key's label and CKA_ID, the attribute by which PKCS#11 pairs
        /// certificates with keys. Returns the handle of the new object; it throws if the key is
        /// not RSA or if the match count is not exactly one.
        /// </summary>
        public static IObjectHandle ImportCertificate(ISession session, byte[] certificate)
        {
            X509Certificate bcCert = new X509CertificateParser().ReadCertificate(certificate);

            // A non-RSA public key, such as an EC key, throws here before any token call is made.
            if (!(bcCert.GetPublicKey() is RsaKeyParameters))
                throw new NotSupportedException("Currently only RSA keys are supported");

            RsaKeyParameters pubKey = (RsaKeyParameters)bcCert.GetPublicKey();


            // Define search template for corresponding RSA private key
            var searchTemplate = new List<IObjectAttribute>();
            searchTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY));
            searchTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA));
            // ToByteArrayUnsigned gives big-endian bytes with no sign byte, which is how PKCS#11
            // stores big integers; a modulus whose first byte is 0x80 has a signed form with an
            // extra leading 0x00 that would not match the stored attribute.
            searchTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_MODULUS, pubKey.Modulus.ToByteArrayUnsigned()));
            searchTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_PUBLIC_EXPONENT, pubKey.Exponent.ToByteArrayUnsigned()));

            // Find all objects that match specified template
            List<IObjectHandle> foundObjects = session.FindAllObjects(searchTemplate);
            // Zero matches and several matches give the same error, so a key pair imported twice
            // makes this method fail.
            if (foundObjects.Count != 1)
            {
                throw new Exception("Corresponding RSA private key not found");
            }

            // First found object is private key that corresponds to our public key
            IObjectHandle privateKey = foundObjects[0];

            // Define attribute types to be retrieved
            var attributeTypes = new List<CKA>();
            // The order here fixes the result indexes: attributes[0] is the label and
            // attributes[1] is the ID, read at the label and ID entries of the certificate
            // template.
            attributeTypes.Add(CKA.CKA_LABEL);
            attributeTypes.Add(CKA.CKA_ID);

            // Get selected attributes of the given object 
            List<IObjectAttribute> attributes = session.GetAttributeValue(privateKey, attributeTypes);

            // Define template for X.509 certificate we want to create
            var certificateTemplate = new List<IObjectAttribute>();
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE));
            // CKA_TOKEN true makes the object persist on the token after the session closes;
            // CKA_PRIVATE false lets it be read without a login.
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_TOKEN, true));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_PRIVATE, false));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_MODIFIABLE, true));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_LABEL, attributes[0].GetValueAsString()));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_TRUSTED, false));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_SUBJECT, bcCert.SubjectDN.GetDerEncoded()));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_ID, attributes[1].GetValueAsByteArray()));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_ISSUER, bcCert.IssuerDN.GetDerEncoded()));
            // The serial is stored as a full DER INTEGER (tag, length, value), not as bare bytes;
            // serial 5 becomes 02 01 05.
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_SERIAL_NUMBER, new DerInteger(bcCert.SerialNumber).GetDerEncoded()));
            certificateTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_VALUE, bcCert.GetEncoded()));

            // Create certificate object in token
            return session.CreateObject(certificateTemplate);
        }

        private void ConnectToken(object sender, RoutedEventArgs e)
        {
            // The module dialog receives _connectSuccess as its callback and is shown on the
            // default dialog host, unlike the other dialogs here, which use "RootDialog".
            DialogHost.Show(new Test.Pkcs11ModuleInput(new DelegateCommand(_connectSuccess)));
        }

        /// <summary>
        /// Expects param to be a TokenConnector; a failed cast sets an error message and leaves
        /// _connector holding its previous value.
        /// </summary>
        private void _connectSuccess(object param)
        {
            string mess = "Connect successfull.";
            string type = MessageDialog.INFO_MESSAGE;
            Boolean ok = false;
            try
            {
                _connector = (TokenConnector)param;
                ok = true;
            }
            catch (Exception)
            {
                mess = "Cannot connect Pkcs#11 module.";
                type = MessageDialog.ERROR_MESSAGE;
            }


            // A null param casts without throwing, so this check catches it; import and load are
            // disabled and Login is left as it was.
            if (_connector == null)
            {
                ok = false;
                mess = "Cannot connect Pkcs#11 module.";
                type = MessageDialog.ERROR_MESSAGE;
                // Controls may only be touched on the UI thread: CheckAccess is true there and the
                // work runs at once, otherwise the same work is queued with BeginInvoke.
                if (Dispatcher.CheckAccess())
                {
                    DialogHost.Show(new MessageDialog(type, mess), "RootDialog");
                    ImportP12Btn.IsEnabled = false;
                    LoadObject.IsEnabled = false;
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DialogHost.Show(new MessageDialog(type, mess), "RootDialog");
                        ImportP12Btn.IsEnabled = false;
                        LoadObject.IsEnabled = false;
                    }));
                }
            }
            else
            {
                if (Dispatcher.CheckAccess())
                {
                    DialogHost.Show(new MessageDialog(type, mess), "RootDialog");
                    // Each successful connect disables import and load again, so the user has to
                    // log in before using them.
                    Login.IsEnabled = ok;
                    ImportP12Btn.IsEnabled = false;
                    LoadObject.IsEnabled = false;
                    this.HardWare.Text = "Hardware model: " + _connector.GetHardwareInfo().Model;
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DialogHost.Show(new MessageDialog(type, mess), "RootDialog");
                        Login.IsEnabled = ok;
                        ImportP12Btn.IsEnabled = false;
                        LoadObject.IsEnabled = false;
                        this.HardWare.Text = "Hardware model: " + _connector.GetHardwareInfo().Model;
                    }));
                }

            }
        }

        private void LoginSlot(object sender, RoutedEventArgs e)
        {
            // UserPinRequire collects the PIN and passes it to _userPinCallBack.
            DialogHost.Show(new UserPinRequire(new DelegateCommand(_userPinCallBack)), "RootDialog");
        }

        private void _userPinCallBack(object param)
        {
            // The PIN is not checked against the token here; a wrong PIN only shows up when a
            // later session is opened with it.
            this._userPin = (string)param;
            if (Dispatcher.CheckAccess())
            {
                // A loading dialog is shown on this path only, and it is closed once the buttons
                // are enabled.
                this._loading = new LoadingDialog("Logging in...");
                DialogHost.Show(this._loading, "RootDialog");
                ImportP12Btn.IsEnabled = true;
                LoadObject.IsEnabled = true;
                DialogHost.CloseDialogCommand.Execute(null, this._loading);
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    ImportP12Btn.IsEnabled = true;
                    LoadObject.IsEnabled = true;
                }));
            }
        }

        private void ImportPkcs12(object sender, RoutedEventArgs e)
        {
            // The dialog is kept in a field and gets _inputP12Callback, which receives the entered
            // P12Data.
            this._p12Dialog = new Test.P12Input(new DelegateCommand(_inputP12Callback));
            DialogHost.Show(this._p12Dialog, "RootDialog");
        }

        private void _inputP12Callback(object param)
        {
            // DataBase64 and Password from this object are read later by the worker thread.
            _p12Data = (P12Data)param;
            if (Dispatcher.CheckAccess())
            {
                this._loading = new LoadingDialog("Importing pkcs#12 file...");
                DialogHost.Show(this._loading, "RootDialog");
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    this._loading = new LoadingDialog("Importing pkcs#12 file...");
                    DialogHost.Show(this._loading, "RootDialog");
                }));
            }

            // The import runs on a new foreground thread so the UI stays responsive; that thread
            // closes the loading dialog and reports the result.
            Thread importP12 = new Thread(new ThreadStart(_importP12Handle));
            importP12.Start();
        }

        /// <summary>
        /// Runs on a worker thread; zero from ImportP12Data means success, and any other code is
        /// shown through GetErrorMessage as an error. A session that can't be opened gives 5.
        /// </summary>
        private void _importP12Handle()
        {
            int res;
            try
            {
                // The session is disposed before any message is shown, whatever ImportP12Data
                // returns.
                using (ISession session = _connector.OpenUserSession(_userPin))
                {
                    res = Test.P11Util.ImportP12Data(session, _p12Data.DataBase64, _p12Data.Password);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                // Exceptions thrown by ImportP12Data end here too, so they also give code 5.
                res = 5;
            }
            string type = MessageDialog.ERROR_MESSAGE;
            if (res == 0)
            {
                type = MessageDialog.INFO_MESSAGE;
            }
            // On the worker thread CheckAccess is false, so the BeginInvoke branch normally runs,
            // carrying res and type in its closure.
            if (Dispatcher.CheckAccess())
            {
                DialogHost.CloseDialogCommand.Execute(null, this._loading);
                DialogHost.Show(new MessageDialog(type, Test.P11Util.GetErrorMessage(res)), "RootDialog");
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    DialogHost.CloseDialogCommand.Execute(null, this._loading);
                    DialogHost.Show(new MessageDialog(type, Test.P11Util.GetErrorMessage(res)), "RootDialog");
                }));
            }
        }

        private void LoadPkcs11Object(object sender, RoutedEventArgs e)
        {
            List<P11Object> p11Objects = new List<P11Object>();

            // The session is opened on the UI thread, so the window waits during the login and
            // search.
            ISession session = _connector.OpenUserSession(_userPin);

            // Define search template
            var searchTemplate = new List<IObjectAttribute>();
            searchTemplate.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY));

            // Search Objects
            session.FindObjectsInit(searchTemplate);
            // Only one FindObjects call is made, so at most 1000 private keys are listed;
            // FindObjectsInit and FindObjectsFinal must bracket it.
            List<IObjectHandle> foundObjects = session.FindObjects(1000);
            session.FindObjectsFinal();
            foreach (var objectHandle in foundObjects)
            {
                // The result list follows this order: key type is index 0, label is 1 and ID is 2.
                // Only the label is used.
                var attributesToReturn = new List<CKA>();
                attributesToReturn.Add(CKA.CKA_KEY_TYPE);
                attributesToReturn.Add(CKA.CKA_LABEL);
                attributesToReturn.Add(CKA.CKA_ID);

                List<IObjectAttribute> attributes = session.GetAttributeValue(objectHandle, attributesToReturn);
                // ClassName is a fixed string because the search template matches private keys
                // only.
                p11Objects.Add(new P11Object()
                {
                    ClassName = "CKO_PRIVATE_KEY",
                    Label = attributes[1].GetValueAsString()
                });
            }
            session.Dispose();

            // The collected list is shown in a separate window that opens without blocking this
            // one.
            Test.ObjectManagement objectManagement = new Test.ObjectManagement(p11Objects);
            objectManagement.Show();
        }
    }
}
