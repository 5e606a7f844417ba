/*
 * The log-on form: both fields must be filled, and the password is rendered as masked input.
 */
using System.ComponentModel.DataAnnotations;

namespace WebStore.Web.App.Models.Account
{
    public class LogOnModel
    {
        [Required]
        public string Email { get; set; }

        [Required, DataType(DataType.Password)]
        public string Password { get; set; }
    }
}
