/*
 * A flat view of a product: the category by name, a flag instead of photo bytes, and a cart
 * quantity.
 */
namespace WebStore.Web.App.Models.Product
{
    public class ProductModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public string Category { get; set; }
        public bool HasPhoto { get; set; }
        public int Quantity { get; set; }
    }
}
