/*
 * One order for display: its dates, status and names are already formatted as text, with its
 * products and their quantities and the order's total value.
 */
using System.Collections.Generic;
using WebStore.Web.App.Models.Product;

namespace WebStore.Web.App.Models.Cart
{
    public class OrderModel
    {
        public int Id { get; set; }
        public string OrderDate { get; set; }
        public string RealizeDate { get; set; }
        public string OrderStatus { get; set; }
        public string User { get; set; }
        public string RealizedBy { get; set; }
        public IEnumerable<ProductModel> Products { get; set; }
        public decimal TotalValue { get; set; }
    }
}
