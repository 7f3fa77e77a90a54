using System;
using System.Configuration;
using System.ServiceModel;
using log4net;
using TokenManager.EntityService.FrontendWSService;

namespace TokenManager.EntityService
{
    /// <summary>
    /// The program's calls to the CA's FrontendWS service. Each returns the service's text
    /// answer, where one starting with "ERR" is an error code, or null when the call itself fails.
    /// </summary>
    public class NorvovanCAClientWS
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(NorvovanCAClientWS));

        private readonly string _uri;

        private NorvovanCAClientWS(string uri)
        {
            _uri = uri;
        }

        /// <summary>
        /// The service at the FRONTEND_WS_URI setting, or at FRONTEND_WS_URI_DEV in dev mode.
        /// </summary>
        public static NorvovanCAClientWS GetInstance(bool devMode)
        {
            return new NorvovanCAClientWS(ConfigurationManager.AppSettings[devMode ? "FRONTEND_WS_URI_DEV" : "FRONTEND_WS_URI"]);
        }

        /// <summary>
        /// The renewal request's status: APPROVED, or another status.
        /// </summary>
        public string CheckRenewRequestStatus(string tokenSerial, string certSerial)
        {
            return _call(client => client.checkRequestRenewByTM(new checkRequestRenewByTM { tokenSerial = tokenSerial, certSerial = certSerial }).@return);
        }

        /// <summary>
        /// JSON: the customer's contact, the certificate profiles and the validity periods.
        /// </summary>
        public string GetValidityTimeByTM(string tokenSerial, string certSerial, string csr)
        {
            return _call(client => client.getValidatyTimeByTM(new getValidatyTimeByTM { tokenSerial = tokenSerial, certSerial = certSerial, csr = csr }).@return);
        }

        public string RequestRenewCertificate(RenewCertParameter param)
        {
            return _call(client => client.requestRenewByTM(new requestRenewByTM
            {
                tokenSerial = param.tokenserial,
                certSerial = param.certserial,
                csr = param.csr,
                validatyTime = param.validatytime,
                name = param.name,
                phone = param.phone,
                email = param.email,
                certProfileId = param.certProfileId,
                certProfileName = param.certProfileName
            }).@return);
        }

        /// <summary>
        /// The renewed certificate, as Base64 DER.
        /// </summary>
        public string GetnewCertificate(string tokenSerial, string certSerial, string csr)
        {
            return _call(client => client.getCertByTM(new getCertByTM { tokenSerial = tokenSerial, certSerial = certSerial, csr = csr }).@return);
        }

        /// <summary>
        /// NOT_OVERTIME, or the date (yyyy-MM-dd HH:mm:ss) until which the CA counts the
        /// certificate valid.
        /// </summary>
        public string GetRealTimeCerts(string certSerial)
        {
            return _call(client => client.getRealTimeCerts(new getRealTimeCerts { certSerial = certSerial }).@return);
        }

        /// <summary>
        /// Has the CA e-mail an unlock code to the customer.
        /// </summary>
        public string RequestUnlockPIN(string tokenSerial, string certSerial)
        {
            return _call(client => client.requestUnlockByTM(new requestUnlockByTM { tokenSerial = tokenSerial, certSerial = certSerial }).@return);
        }

        /// <summary>
        /// The token's SO PIN, for an unlock code that is still live.
        /// </summary>
        public string UnlockPin(string code)
        {
            return _call(client => client.unlockByTM(new unlockByTM { code = code }).@return);
        }

        public string UpdateCustomerInfo(string tokenSerial, string certSerial, string email, string phone)
        {
            return _call(client => client.updateInfoByTM(new updateInfoByTM { tokenSerial = tokenSerial, certSerial = certSerial, email = email, phone = phone }).@return);
        }

        /// <summary>
        /// The token's notifications, as a JSON array of {id, name, content, place, time}.
        /// </summary>
        public string GetNotifications(string tokenSerial)
        {
            return _call(client => client.getNotificationByTM(new getNotificationByTM { tokenSerial = tokenSerial }).@return);
        }

        private string _call(Func<FrontendWSClient, string> call)
        {
            FrontendWSClient client = null;
            try
            {
                client = new FrontendWSClient(new BasicHttpBinding { MaxReceivedMessageSize = 4 * 1024 * 1024 }, new EndpointAddress(_uri));
                string answer = call(client);
                client.Close();
                return answer;
            }
            catch (Exception e)
            {
                _log.Error("FrontendWS call failed: " + e.Message);
                client?.Abort();
                return null;
            }
        }
    }
}
