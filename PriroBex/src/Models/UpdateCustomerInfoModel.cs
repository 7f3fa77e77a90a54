namespace PriroBex.Models
{
    /// <summary>
    /// The customer's new contact, bound to the update dialog's fields and checked by their
    /// validation rules.
    /// </summary>
    public class UpdateCustomerInfoModel
    {
        public string Phone { get; set; }
        public string Email { get; set; }
    }
}
