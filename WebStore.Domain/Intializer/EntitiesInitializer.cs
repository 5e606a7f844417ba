/*
 * Seeds a freshly created database with one administrator, whose password is hashed the way log-on
 * checks it, and with a few categories and products. Entity Framework calls Seed only right after
 * CreateDatabaseIfNotExists has created the database, so an existing database keeps its data.
 */
using System.Collections.Generic;
using System.Data.Entity;
using WebStore.Domain.Entities.Enum;
using WebStore.Domain.Entities.Model;
using WebStore.Domain.Security;

namespace WebStore.Domain.Intializer
{
    /// <summary>
    /// Creates the database when it is missing and seeds the administrator, categories and products.
    /// </summary>
    public class EntitiesInitializer : CreateDatabaseIfNotExists<Entities.Entities>
    {
        protected override void Seed(Entities.Entities context)
        {
            context.Users.Add(new User()
            {
                Email = "admin@webstore.local",
                Password = PasswordHash.Create("admin"),
                FirstName = "Store",
                LastName = "Administrator",
                UserRoles = new List<UserRole>() { new UserRole() { Role = new Role() { RoleType = RoleType.Administrator } } }
            });

            // Books and Music are never added on their own; Add on a product also adds its unsaved
            // Category, so they are saved with the first product that references each.
            var books = new Category() { Name = "Books" };
            var music = new Category() { Name = "Music" };
            // Games has no product, so it must be added directly or it would not be saved.
            context.Categories.Add(new Category() { Name = "Games" });
            context.Products.Add(new Product() { Name = "C# in Depth", Description = "A book on C#", Price = 39.90m, Category = books });
            context.Products.Add(new Product() { Name = "Refactoring", Description = "A book on changing code", Price = 45m, Category = books });
            context.Products.Add(new Product() { Name = "Kind of Blue", Description = "A jazz record", Price = 12.50m, Category = music });
            context.SaveChanges();
        }
    }
}
