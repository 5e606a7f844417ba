/*
 * An order placed by User, with its lines in OrderDetails. RealizeDate and RealizedById are
 * nullable and get set when an administrator realizes the order. Virtual navigation properties let
 * Entity Framework load related rows lazily.
 */
using System;
using System.Collections.Generic;
using WebStore.Domain.Entities.Enum;

namespace WebStore.Domain.Entities.Model
{
    public class Order
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public virtual User User { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime? RealizeDate { get; set; }
        public int? RealizedById { get; set; }
        public virtual User RealizedBy { get; set; }
        public virtual ICollection<OrderDetail> OrderDetails { get; set; }
    }
}
