/*
 * One page of orders, with the paging numbers needed to render page links.
 */
using System.Collections.Generic;
using WebStore.Web.App.Utility.Helpers;

namespace WebStore.Web.App.Models.Cart
{
    public class OrdersModel
    {
        public PagingInfo PagingInfo { get; set; }
        public IEnumerable<OrderModel> Orders { get; set; }
    }
}
