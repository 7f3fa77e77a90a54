/*
 * Mutable record of one token's hardware details, every value kept as a string, including free
 * private and public memory; nothing here parses or checks them.
 */
namespace TokenManager.Entitites
{
    public class TokenHardwareInfo
    {
        public string TokenName { set; get; }
        public string Label { set; get; }
        public string Manufactor { set; get; }
        public string HardwareVersion { set; get; }
        public string Model { set; get; }
        public string SerialNumber { set; get; }
        public string PrivateMemFree { set; get; }
        public string PublicMemFree { set; get; }

        public string OperationName { set; get; }
    }
}
