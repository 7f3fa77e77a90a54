// Stand-in for the CA's FrontendWS web service: it hosts the client's own contract types (through
// SoapCore) and does the real work of the calls the program makes, with state in memory seeded
// from data.json. Unlock codes are "e-mailed" by writing them to mail.log in the run folder.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;
using TokenManager.EntityService.FrontendWSService;

public class FrontendService : FrontendWS
{
    private class Customer
    {
        public string Email, Phone, SoPin;
    }

    private class Renewal
    {
        public string Status, ProfileId;
        public int Months;
    }

    private readonly TestCa _ca;
    private readonly JsonNode _data;
    private readonly string _mailLog;
    private readonly object _lock = new();
    private readonly Dictionary<string, Customer> _customers = new();
    private readonly Dictionary<(string, string), Renewal> _renewals = new();
    private readonly Dictionary<string, string> _renewedBy = new();
    private readonly Dictionary<string, (string Token, DateTime Until)> _unlockCodes = new();

    public FrontendService(TestCa ca, JsonNode data, string mailLog)
    {
        _ca = ca;
        _data = data;
        _mailLog = mailLog;
        foreach (var c in data["customers"].AsArray())
            _customers[(string)c["tokenSerial"]] = new Customer { Email = (string)c["email"], Phone = (string)c["phone"], SoPin = (string)c["soPin"] };
    }

    /// <summary>
    /// The CA operator approves a pending renewal request; false when there is none.
    /// </summary>
    public bool Approve(string tokenSerial, string certSerial)
    {
        lock (_lock)
        {
            if (!_renewals.TryGetValue((tokenSerial, TestCa.NormalSerial(certSerial ?? "")), out var renewal) || renewal.Status != "PENDING") return false;
            renewal.Status = "APPROVED";
            return true;
        }
    }

    private string CheckRenewStatus(string tokenSerial, string certSerial)
    {
        lock (_lock)
        {
            return CheckCertificate(tokenSerial, certSerial, out _)
                ?? (_renewals.TryGetValue((tokenSerial, TestCa.NormalSerial(certSerial)), out var renewal) ? renewal.Status : "ERR_REQUEST_NOT_FOUND");
        }
    }

    private string ValidityTime(string tokenSerial, string certSerial, string csr)
    {
        lock (_lock)
        {
            string error = CheckCertificate(tokenSerial, certSerial, out var cert) ?? CheckRequest(csr, cert);
            if (error != null) return error;
            var customer = _customers[tokenSerial];
            return JsonSerializer.Serialize(new
            {
                status = "OK",
                message = "",
                customer = new { cstmrEmail = customer.Email, cstmrMobileNumber = customer.Phone },
                certProfile = new { listCertificateProfile = _data["certProfiles"] },
                validatyTime = new { listValidity = _data["validityPeriods"] }
            });
        }
    }

    private string RequestRenew(requestRenewByTM r)
    {
        lock (_lock)
        {
            string error = CheckCertificate(r.tokenSerial, r.certSerial, out var cert) ?? CheckRequest(r.csr, cert);
            if (error != null) return error;
            if (!_data["certProfiles"].AsArray().Any(p => p["id"].ToString() == r.certProfileId)) return "ERR_INVALID_CERT_PROFILE";
            var period = _data["validityPeriods"].AsArray().FirstOrDefault(p => p["value"].ToString() == r.validatyTime);
            if (period == null) return "ERR_INVALID_VALIDITY_TIME";
            if (!IsEmail(r.email) || !IsPhone(r.phone)) return "ERR_INVALID_CUSTOMER_INFO";
            _renewals[(r.tokenSerial, TestCa.NormalSerial(r.certSerial))] = new Renewal { Status = "PENDING", ProfileId = r.certProfileId, Months = (int)period["value"] };
            return "PENDING";
        }
    }

    /// <summary>
    /// For an approved request: a certificate for the sent request's key and subject, valid for
    /// the chosen period from the old certificate's end, as Base64 DER.
    /// </summary>
    private string IssueRenewed(string tokenSerial, string certSerial, string csr)
    {
        lock (_lock)
        {
            string error = CheckCertificate(tokenSerial, certSerial, out var old) ?? CheckRequest(csr, null);
            if (error != null) return error;
            if (!_renewals.TryGetValue((tokenSerial, old.Serial), out var renewal)) return "ERR_REQUEST_NOT_FOUND";
            if (renewal.Status != "APPROVED") return "ERR_REQUEST_NOT_APPROVED";
            var from = old.NotAfter > DateTime.UtcNow ? old.NotAfter : DateTime.UtcNow;
            byte[] issued = _ca.Issue(csr, from.AddMonths(renewal.Months));
            renewal.Status = "DONE";
            _renewedBy[old.Serial] = TestCa.NormalSerial(new X509CertificateParser().ReadCertificate(issued).SerialNumber.ToString(16));
            return Convert.ToBase64String(issued);
        }
    }

    /// <summary>
    /// NOT_OVERTIME, or the end of the newest certificate the CA issued to renew this one.
    /// </summary>
    private string RealTime(string certSerial)
    {
        lock (_lock)
        {
            var entry = _ca.Find(certSerial);
            if (entry == null) return "ERR_CERT_NOT_FOUND";
            if (entry.Status == "R") return "ERR_CERT_REVOKED";
            string serial = entry.Serial;
            while (_renewedBy.TryGetValue(serial, out var next)) serial = next;
            return serial == entry.Serial ? "NOT_OVERTIME" : _ca.Find(serial).NotAfter.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    private string RequestUnlock(string tokenSerial)
    {
        lock (_lock)
        {
            if (tokenSerial == null || !_customers.TryGetValue(tokenSerial, out var customer)) return "ERR_TOKEN_NOT_FOUND";
            string code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            _unlockCodes[code] = (tokenSerial, DateTime.UtcNow.AddMinutes(15));
            File.AppendAllText(_mailLog, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} To: {customer.Email} Subject: Token {tokenSerial} unlock code: {code}\n");
            return "OK";
        }
    }

    /// <summary>
    /// The token's SO PIN for a live code; each code serves once.
    /// </summary>
    private string Unlock(string code)
    {
        lock (_lock)
        {
            if (code == null || !_unlockCodes.Remove(code, out var entry) || entry.Until < DateTime.UtcNow) return "ERR_INVALID_CODE";
            return _customers[entry.Token].SoPin;
        }
    }

    private string UpdateInfo(string tokenSerial, string email, string phone)
    {
        lock (_lock)
        {
            if (tokenSerial == null || !_customers.TryGetValue(tokenSerial, out var customer)) return "ERR_TOKEN_NOT_FOUND";
            if (!IsEmail(email) || !IsPhone(phone)) return "ERR_INVALID_CUSTOMER_INFO";
            customer.Email = email;
            customer.Phone = phone;
            return "OK";
        }
    }

    private string Notifications(string tokenSerial)
    {
        return tokenSerial != null && _customers.ContainsKey(tokenSerial) ? _data["notifications"].ToJsonString() : "ERR_TOKEN_NOT_FOUND";
    }

    private string CheckCertificate(string tokenSerial, string certSerial, out TestCa.Entry cert)
    {
        cert = _ca.Find(certSerial);
        if (tokenSerial == null || !_customers.ContainsKey(tokenSerial)) return "ERR_TOKEN_NOT_FOUND";
        if (cert == null) return "ERR_CERT_NOT_FOUND";
        return cert.Status == "R" ? "ERR_CERT_REVOKED" : null;
    }

    /// <summary>
    /// The PEM request must carry a valid signature; with a certificate, over that certificate's key.
    /// </summary>
    private string CheckRequest(string csr, TestCa.Entry cert)
    {
        try
        {
            var request = (Pkcs10CertificationRequest)new PemReader(new StringReader(csr)).ReadObject();
            if (!request.Verify()) return "ERR_INVALID_CSR";
            return cert == null || _ca.Certificate(cert.Serial).GetPublicKey().Equals(request.GetPublicKey()) ? null : "ERR_CSR_KEY_MISMATCH";
        }
        catch (Exception)
        {
            return "ERR_INVALID_CSR";
        }
    }

    private static bool IsEmail(string email) => email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[a-zA-Z]{2,}$");

    private static bool IsPhone(string phone) => phone != null && Regex.IsMatch(phone, "^[0-9]{9,12}$");

    public checkRequestRenewByTMResponse1 checkRequestRenewByTM(checkRequestRenewByTMRequest request)
    {
        var r = request.checkRequestRenewByTM;
        return new() { checkRequestRenewByTMResponse = new() { @return = CheckRenewStatus(r.tokenSerial, r.certSerial) } };
    }

    public getCertByTMResponse1 getCertByTM(getCertByTMRequest request)
    {
        var r = request.getCertByTM;
        return new() { getCertByTMResponse = new() { @return = IssueRenewed(r.tokenSerial, r.certSerial, r.csr) } };
    }

    public getNotificationByTMResponse1 getNotificationByTM(getNotificationByTMRequest request)
    {
        var r = request.getNotificationByTM;
        return new() { getNotificationByTMResponse = new() { @return = Notifications(r.tokenSerial) } };
    }

    public getRealTimeCertsResponse1 getRealTimeCerts(getRealTimeCertsRequest request)
    {
        var r = request.getRealTimeCerts;
        return new() { getRealTimeCertsResponse = new() { @return = RealTime(r.certSerial) } };
    }

    public getValidatyTimeByTMResponse1 getValidatyTimeByTM(getValidatyTimeByTMRequest request)
    {
        var r = request.getValidatyTimeByTM;
        return new() { getValidatyTimeByTMResponse = new() { @return = ValidityTime(r.tokenSerial, r.certSerial, r.csr) } };
    }

    public requestRenewByTMResponse1 requestRenewByTM(requestRenewByTMRequest request)
    {
        var r = request.requestRenewByTM;
        return new() { requestRenewByTMResponse = new() { @return = RequestRenew(r) } };
    }

    public requestUnlockByTMResponse1 requestUnlockByTM(requestUnlockByTMRequest request)
    {
        var r = request.requestUnlockByTM;
        return new() { requestUnlockByTMResponse = new() { @return = RequestUnlock(r.tokenSerial) } };
    }

    public unlockByTMResponse1 unlockByTM(unlockByTMRequest request)
    {
        var r = request.unlockByTM;
        return new() { unlockByTMResponse = new() { @return = Unlock(r.code) } };
    }

    public updateInfoByTMResponse1 updateInfoByTM(updateInfoByTMRequest request)
    {
        var r = request.updateInfoByTM;
        return new() { updateInfoByTMResponse = new() { @return = UpdateInfo(r.tokenSerial, r.email, r.phone) } };
    }

    // The operations that the program never calls.
    public addRequestUnlockSoftTokenResponse1 addRequestUnlockSoftToken(addRequestUnlockSoftTokenRequest request) => throw new NotSupportedException();
    public cancelRequestResponse1 cancelRequest(cancelRequestRequest request) => throw new NotSupportedException();
    public changePINSoftTokenResponse1 changePINSoftToken(changePINSoftTokenRequest request) => throw new NotSupportedException();
    public getCertByRequestResponse1 getCertByRequest(getCertByRequestRequest request) => throw new NotSupportedException();
    public getCertificateResponse1 getCertificate(getCertificateRequest request) => throw new NotSupportedException();
    public getCertificateTMResponse1 getCertificateTM(getCertificateTMRequest request) => throw new NotSupportedException();
    public getInfoCertResponse1 getInfoCert(getInfoCertRequest request) => throw new NotSupportedException();
    public getInfoRequestConfigResponse1 getInfoRequestConfig(getInfoRequestConfigRequest request) => throw new NotSupportedException();
    public getPINSoftTokenResponse1 getPINSoftToken(getPINSoftTokenRequest request) => throw new NotSupportedException();
    public getRequestConfigResponse1 getRequestConfig(getRequestConfigRequest request) => throw new NotSupportedException();
    public getRequestTypeResponse1 getRequestType(getRequestTypeRequest request) => throw new NotSupportedException();
    public newCertResponse1 newCert(newCertRequest request) => throw new NotSupportedException();
    public newCertTMResponse1 newCertTM(newCertTMRequest request) => throw new NotSupportedException();
    public payCardMobileResponse1 payCardMobile(payCardMobileRequest request) => throw new NotSupportedException();
    public registerSoftTokenResponse1 registerSoftToken(registerSoftTokenRequest request) => throw new NotSupportedException();
    public renewCertResponse1 renewCert(renewCertRequest request) => throw new NotSupportedException();
    public renewCertTMResponse1 renewCertTM(renewCertTMRequest request) => throw new NotSupportedException();
    public requestRenewFullByTMResponse1 requestRenewFullByTM(requestRenewFullByTMRequest request) => throw new NotSupportedException();
    public resendActiveCodeResponse1 resendActiveCode(resendActiveCodeRequest request) => throw new NotSupportedException();
    public updatePINSoftTokenResponse1 updatePINSoftToken(updatePINSoftTokenRequest request) => throw new NotSupportedException();
    public updateUnlockByTMResponse1 updateUnlockByTM(updateUnlockByTMRequest request) => throw new NotSupportedException();
}
