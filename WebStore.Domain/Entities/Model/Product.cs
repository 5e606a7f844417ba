/*
 * A catalogue item with a decimal price, a category and photo bytes. Deleting sets IsDeleted and
 * keeps the row, so listings filter on it.
 */
namespace WebStore.Domain.Entities.Model
{
    public class Product
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public int CategoryId { get; set; }
        public virtual Category Category { get; set; }
        public byte[] Photo { get; set; }
        public bool IsDeleted { get; set; }
    }
}
