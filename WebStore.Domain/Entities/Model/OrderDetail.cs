/*
 * One order line, linked by id to its order and its product, with how many of that product were
 * ordered.
 */
namespace WebStore.Domain.Entities.Model
{
    public class OrderDetail
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public virtual Order Order { get; set; }
        public int ProductId { get; set; }
        public virtual Product Product { get; set; }
        public int Quantity { get; set; }
    }
}
