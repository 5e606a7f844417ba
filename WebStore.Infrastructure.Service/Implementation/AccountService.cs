/*
 * Handles user sign-in, sign-up and profile edits against the shared Entities context, matching
 * users by exact email. Register stores only the output of PasswordHash.Create, and LogOn checks
 * input against that stored value with PasswordHash.Verify, so the two must stay paired.
 */
using System.Data.Entity;
using System.Linq;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Model;
using WebStore.Domain.Security;
using WebStore.Infrastructure.Service.Interface;

namespace WebStore.Infrastructure.Service.Implementation
{
    public class AccountService : IAccountService
    {
        private readonly Domain.Entities.Entities _entities;

        public AccountService(Domain.Entities.Entities entities)
        {
            _entities = entities;
        }

        public bool LogOn(string email, string password, out string errorMessage)
        {
            errorMessage = null;

            // An unknown email and a wrong password both fall through to the same message, so the
            // caller cannot tell which one failed.
            var user = _entities.Users.FirstOrDefault(x => x.Email == email);
            if (user != null && PasswordHash.Verify(password, user.Password))
            {
                return true;
            }

            errorMessage = "Email or password is incorect";
            return false;
        }

        public bool Register(string email, string password, out string errorMessage)
        {
            errorMessage = null;

            // Rejects a second account with the same email before anything is added or saved.
            if (_entities.Users.Any(x => x.Email == email))
            {
                errorMessage = "Email exisitng in database";
                return false;
            }
           
            _entities.Users.Add(new User()
            {
                Email = email,
                Password = PasswordHash.Create(password)
            });
            _entities.SaveChanges();
            
            return true;
        }

        public bool Update(string email, string firstName, string secondName, string lastName,
            string addressLine, string city, string postalCode)
        {
           // Overwrites all six profile fields with the given values, so a null argument clears
           // that field rather than leaving it unchanged.
           var user= _entities.Users.FirstOrDefault((x => x.Email == email));
            user.FirstName = firstName;
            user.SecondName = secondName;
            user.LastName = lastName;
            user.AddressLine = addressLine;
            user.City = city;
            user.PostalCode = postalCode;
            _entities.SaveChanges();
            
            return true;
        }
    }
}
