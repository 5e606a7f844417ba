/*
 * Entity Framework context over the connection string named Entities, with queryable, saveable
 * sets of users, orders, products and categories.
 */
using System.Data.Entity;
using WebStore.Domain.Entities.Model;

namespace WebStore.Domain.Entities
{
    public class Entities : DbContext
    {
        public Entities() : base("name=Entities")
        {
        }

        public DbSet<User> Users { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Category> Categories { get; set; }
    }
}
