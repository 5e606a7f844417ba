/*
 * Integration tests that run the account, admin and order services against a database file, using
 * the mapping set up by Bootstrapper.Run. The static constructor runs once, before any test, and
 * each test reads results back through new Entities contexts, so the asserts check what was saved
 * rather than what the service still holds in memory. Emails are random, so users from different
 * tests or runs do not collide.
 */
using System;
using System.IO;
using System.Linq;
using AutoMapper;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Enum;
using WebStore.Domain.Entities.Model;
using WebStore.Infrastructure.Service.Implementation;
using WebStore.Web.App;
using WebStore.Web.App.Models.Cart;
using WebStore.Web.App.Utility.Other;
using Xunit;

namespace WebStore.Tests
{
    // The real services on the SQLite stand-in, with the mapping that Bootstrapper.Run configures.
    public class ServiceTests
    {
        static ServiceTests()
        {
            // The file is deleted before Bootstrapper.Run, so the run starts without rows left
            // from an earlier run.
            File.Delete("WebStore.Tests.db");
            Bootstrapper.Run();
        }

        /// <summary>
        /// A new GUID each call keeps test users clear of the duplicate-email check.
        /// </summary>
        private static string NewEmail() => Guid.NewGuid() + "@example.com";

        [Fact]
        public void RegisterLogOnAndProfile()
        {
            var email = NewEmail();
            var accounts = new AccountService(new Entities());
            string message;

            Assert.True(accounts.Register(email, "secret", out message));
            Assert.True(accounts.LogOn(email, "secret", out message));
            // The stored password must differ from what was typed, so it was hashed before saving.
            Assert.NotEqual("secret", new Entities().Users.Single(x => x.Email == email).Password);
            // Registering the same email again must fail with exactly this message, misspelling
            // included.
            Assert.False(accounts.Register(email, "other", out message));
            Assert.Equal("Email exisitng in database", message);
            Assert.False(accounts.LogOn(email, "wrong", out message));
            Assert.Equal("Email or password is incorect", message);

            accounts.Update(email, "Ann", "B", "Smith", "Main 1", "Oslo", "0150");
            // A new context is used so the value comes from the database rather than from the
            // service's tracked entities.
            Assert.Equal("Oslo", new Entities().Users.Single(x => x.Email == email).City);
        }

        [Fact]
        public void EditKeepsThePhotoAndDeleteIsSaved()
        {
            var admin = new AdminService(new Entities());
            string message;

            // A null id creates a product, so the new product's id is taken as the table's
            // highest.
            Assert.True(admin.EditProduct(null, "Tea", "Green", 3m, 1, new byte[] { 1, 2 }, out message));
            var id = new Entities().Products.Max(x => x.Id);
            // A null photo on edit must keep the stored bytes, as the assertion on the photo
            // checks.
            admin.EditProduct(id, "Tea 2", "Green", 4m, 1, null, out message);
            var product = new Entities().Products.Single(x => x.Id == id);
            Assert.Equal("Tea 2", product.Name);
            Assert.Equal(new byte[] { 1, 2 }, product.Photo);

            // Deleting only sets IsDeleted, so Single still finds the row; an unknown id such as
            // -1 makes DeleteProduct return false.
            Assert.True(new AdminService(new Entities()).DeleteProduct(id));
            Assert.True(new Entities().Products.Single(x => x.Id == id).IsDeleted);
            Assert.False(admin.DeleteProduct(-1));
        }

        [Fact]
        public void CheckoutMapRealizeAndReject()
        {
            var entities = new Entities();
            var user = new User() { Email = NewEmail(), FirstName = "Ann", LastName = "Smith" };
            var ten = new Product() { Name = "Ten", Price = 10m, CategoryId = 1 };
            var five = new Product() { Name = "Five", Price = 5m, CategoryId = 1 };
            entities.Users.Add(user);
            entities.Products.Add(ten);
            entities.Products.Add(five);
            entities.SaveChanges();
            var cart = new Cart();
            // Quantities 2 and 1 at prices 10 and 5 give the expected total 2 × 10 + 1 × 5 = 25.
            cart.Add(ten, 2);
            cart.Add(five, 1);

            // user.Id was filled in by SaveChanges from the inserted row.
            new OrderService(new Entities()).Checkout(user.Id, cart.ToOrderDetails());
            var order = new Entities().Orders.Single(x => x.UserId == user.Id);
            Assert.Equal(new[] { 2, 1 }, order.OrderDetails.OrderBy(x => x.Id).Select(x => x.Quantity));
            var model = Mapper.Map<OrderModel>(order);
            Assert.Equal(25m, model.TotalValue);
            // The double space is where the unset SecondName falls between the first and last
            // name.
            Assert.Equal("Ann  Smith", model.User);
            Assert.Equal(new[] { "Ten", "Five" }, model.Products.Select(x => x.Name));

            var adminId = new Entities().Users.Single(x => x.Email == "admin@webstore.local").Id;
            // Realizing must set the status, the realizing admin and the date, and rejecting the
            // order afterwards must still change its status.
            new AdminService(new Entities()).RealizeOrder(order.Id, adminId);
            order = new Entities().Orders.Single(x => x.Id == order.Id);
            Assert.Equal(OrderStatus.Realized, order.OrderStatus);
            Assert.Equal(adminId, order.RealizedById);
            Assert.NotNull(order.RealizeDate);
            new AdminService(new Entities()).RejectOrder(order.Id, adminId);
            Assert.Equal(OrderStatus.Rejected, new Entities().Orders.Single(x => x.Id == order.Id).OrderStatus);
        }
    }
}
