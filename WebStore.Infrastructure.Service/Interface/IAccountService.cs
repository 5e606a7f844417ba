/*
 * Contract for email-based login, registration and profile update; the first two report failure
 * through false plus an error message.
 */
namespace WebStore.Infrastructure.Service.Interface
{
    public interface IAccountService
    {
        bool LogOn(string email, string password, out string errorMessage);
        bool Register(string email, string password, out string errorMessage);
        bool Update(string email, string firstName, string secondName, string lastName,
            string addressLine, string city, string postalCode);
    }
}
