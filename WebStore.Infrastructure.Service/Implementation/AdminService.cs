/*
 * Gives administrators order handling and product catalogue edits over the shared Entities
 * context. Each method loads one row by id, changes it and saves at once with SaveChanges.
 * Realizing and rejecting an order write the same timestamp and admin id fields and differ only in
 * the status they set. Products are never removed from the table; deletion sets a flag instead.
 */
using System;
using System.Linq;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Enum;
using WebStore.Domain.Entities.Model;
using WebStore.Infrastructure.Service.Interface;

namespace WebStore.Infrastructure.Service.Implementation
{
    public class AdminService : IAdminService
    {
        private readonly Domain.Entities.Entities _entities;

        public AdminService(Domain.Entities.Entities entities)
        {
            _entities = entities;
        }

        public bool RealizeOrder(int orderId, int adminId)
        {
            var order = _entities.Orders.FirstOrDefault(x => x.Id == orderId);
            order.RealizeDate = DateTime.Now;
            order.OrderStatus = OrderStatus.Realized;
            order.RealizedById = adminId;
            _entities.SaveChanges();

            return true;
        }


        public bool RejectOrder(int orderId, int adminId)
        {
            var order = _entities.Orders.FirstOrDefault(x => x.Id == orderId);
            // RealizeDate and RealizedById are filled on rejection too, recording when and by whom
            // the order was closed either way.
            order.RealizeDate = DateTime.Now;
            order.OrderStatus = OrderStatus.Rejected;
            order.RealizedById = adminId;
            _entities.SaveChanges();

            return true;
        }

        public bool EditProduct(int? id, string name, string description, decimal price, int categoryId, byte[] photo,
            out string errorMessage)
        {
            Product product;

            errorMessage = null;
            // A non-null id edits that existing product; a null id creates a new one.
            if (id != null)
            {
                product = _entities.Products.FirstOrDefault(x => x.Id == id);

                product.Name = name;
                product.Description = description;
                product.Price = price;
                product.CategoryId = categoryId;
                // Passing no photo keeps the stored image, whereas a new product takes whatever
                // photo is given, null included.
                if (photo != null)
                {
                    product.Photo = photo;
                }

          
            }
            else
            {
                product = new Product()
                {
                    CategoryId = categoryId,
                    Description = description,
                    Name = name,
                    Price = price,
                    Photo = photo
                };
                _entities.Products.Add(product);
          
            }
            _entities.SaveChanges();
            
            return true;
        }


        public bool DeleteProduct(int id)
        {
            var product = _entities.Products.FirstOrDefault(x => x.Id == id);
            // Returns false only for an unknown id; an already flagged product is flagged again
            // and still returns true.
            if (product == null)
            {
                return false;

            }

            product.IsDeleted = true;
            _entities.SaveChanges();
            return true;

        }

    }
}
