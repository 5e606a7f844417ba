/*
 * Turns a cart of integer pairs into a new order for one user, marked ToRealized and dated now.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Enum;
using WebStore.Domain.Entities.Model;
using WebStore.Infrastructure.Service.Interface;

namespace WebStore.Infrastructure.Service.Implementation
{
    public class OrderService : IOrderService
    {
        private readonly Domain.Entities.Entities _entities;

        public OrderService(Domain.Entities.Entities entities)
        {
            _entities = entities;
        }

        public bool Checkout(int userId, IEnumerable<KeyValuePair<int, int>> orderDetails)
        {
            var order = new Order()
            {
                UserId = userId,
                OrderStatus = OrderStatus.ToRealized,
                OrderDate = System.DateTime.Now,
                OrderDetails = orderDetails.Select(x=>Mapper.Map<OrderDetail>(x)).ToList()
            };
            _entities.Orders.Add(order);
            // One save inserts the order together with its attached details.
            _entities.SaveChanges();
             return true;
        }
    }
}
