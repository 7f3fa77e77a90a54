/*
 * Mutable data holder for one token: identifying strings, lock flag, minimum PIN length and slot
 * position, with no validation.
 */
namespace TokenManager.Entities
{
    public class Token
    {
        public string Name { get; set; }
        public string Provider { get; set; }
        public string Csp { get; set; }
        public bool IsLocked { get; set; }

        public int MinPinLength { get; set; }
        public int SlotIndex { get; set; }
    }
}
