/*
 * The session cart, with the URL to return to afterwards.
 */
namespace WebStore.Web.App.Models.Cart
{
    public class SummaryModel
    {
        public Utility.Other.Cart Cart { get; set; }
        public string ReturnUrl { get; set; }
    }
}
