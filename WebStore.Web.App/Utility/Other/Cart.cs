using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using WebStore.Domain.Entities.Model;
using WebStore.Web.App.Models.Product;

namespace WebStore.Web.App.Utility.Other
{
    /// <summary>
    /// The session's cart: a line per product, whose Quantity is how many of it are ordered.
    /// </summary>
    public class Cart
    {
        private readonly List<ProductModel> _orders = new List<ProductModel>();

        public IEnumerable<ProductModel> Orders => _orders;

        public decimal TotalValue => _orders.Sum(x => x.Price * x.Quantity);

        public void Add(Product product, int quantity)
        {
            var line = _orders.FirstOrDefault(x => x.Id == product.Id);
            if (line == null)
                _orders.Add(line = Mapper.Map<ProductModel>(product));
            line.Quantity += quantity;
        }

        public void Remove(int productId, int quantity)
        {
            var line = _orders.FirstOrDefault(x => x.Id == productId);
            if (line != null && (line.Quantity -= quantity) <= 0)
                _orders.Remove(line);
        }

        public void Clear() => _orders.Clear();

        // Product id to quantity, as OrderService.Checkout takes them.
        public IEnumerable<KeyValuePair<int, int>> ToOrderDetails()
            => _orders.Select(x => new KeyValuePair<int, int>(x.Id, x.Quantity)).ToList();
    }
}
