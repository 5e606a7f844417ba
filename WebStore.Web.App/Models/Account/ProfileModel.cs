/*
 * The editable profile fields, matching User's name and address properties; the email and password
 * are left out.
 */
namespace WebStore.Web.App.Models.Account
{
    public class ProfileModel
    {
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string LastName { get; set; }
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
    }
}
