/*
 * An account: a log-on email, a Password holding PasswordHash output instead of the plain text,
 * three name parts and a postal address. Roles come through UserRole link rows, so a user may hold
 * several.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace WebStore.Domain.Entities.Model
{
    public class User
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string LastName { get; set; }
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public virtual ICollection<UserRole> UserRoles { get; set; }

        // Order also points at its realizing admin; only Order.User pairs with this list.
        [InverseProperty("User")]
        public virtual ICollection<Order> Orders { get; set; }
    }
}
