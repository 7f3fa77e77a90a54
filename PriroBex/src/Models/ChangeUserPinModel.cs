namespace PriroBex.Models
{
    /// <summary>
    /// The change-PIN dialog's data context; the PINs themselves stay in its PasswordBoxes, which
    /// can't be bound.
    /// </summary>
    public class ChangeUserPinModel
    {
    }
}
