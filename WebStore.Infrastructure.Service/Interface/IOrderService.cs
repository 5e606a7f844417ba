/*
 * Contract for placing one user's order from integer key-value pairs.
 */
using System.Collections.Generic;
using WebStore.Domain.Entities.Model;

namespace WebStore.Infrastructure.Service.Interface
{
    public interface IOrderService
    {
        bool Checkout(int userId, IEnumerable<KeyValuePair<int,int>> orderDetails);
    }
}
