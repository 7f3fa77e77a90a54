namespace TokenManager.EntityService
{
    /// <summary>
    /// What a certificate renewal request sends to the CA (requestRenewByTM).
    /// </summary>
    public class RenewCertParameter
    {
        public string tokenserial { get; set; }
        public string certserial { get; set; }
        public string csr { get; set; }
        public string validatytime { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string certProfileId { get; set; }
        public string certProfileName { get; set; }
    }
}
