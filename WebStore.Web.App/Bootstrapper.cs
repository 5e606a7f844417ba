/*
 * Sets up the web app at startup by building a Unity container, making it MVC's dependency
 * resolver and filter provider, choosing the Entity Framework database initializer and defining
 * every AutoMapper map. Controllers and filters then get the services registered here, and those
 * services get an Entities context from the same container. The maps turn products, users, cart
 * entries and orders into the view models and back, and the whole map set is checked once after it
 * is built.
 */
using AutoMapper;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using Unity;
using Unity.Mvc3;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Model;
using WebStore.Domain.Intializer;
using WebStore.Infrastructure.Service.Implementation;
using WebStore.Infrastructure.Service.Interface;
using WebStore.Web.App.Models.Account;
using WebStore.Web.App.Models.Admin;
using WebStore.Web.App.Models.Cart;
using WebStore.Web.App.Models.Product;
using WebStore.Web.App.Utility.Unity;

namespace WebStore.Web.App
{
    public static class Bootstrapper
    {

        public static void Run()
        {
            var unityContainer = BuildContainer();
            DependencyResolver.SetResolver(new UnityDependencyResolver(unityContainer));
            // Lets filter attributes receive injected dependencies from the same container that
            // resolves controllers.
            FilterProviders.Providers.Add(new UnityFilterAttributeFilterProvider(unityContainer));
            // The initializer is only registered here; Entity Framework runs it when the Entities
            // context first touches the database.
            Database.SetInitializer(new EntitiesInitializer());
            CreateMapping();
        }

        private static IUnityContainer BuildContainer()
        {
            var container = new UnityContainer();

            // No lifetime manager is given, so Unity's default transient lifetime creates a new
            // Entities for each resolution, and each service instance gets its own context.
            container.RegisterType<Entities>();

            container.RegisterType<IAccountService, AccountService>();
            container.RegisterType<IOrderService, OrderService>();
            container.RegisterType<IAdminService, AdminService>();

            return container;
        }

        private static void CreateMapping()
        {
            Mapper.Initialize(cfg =>
            {
                ProductMapping(cfg);
                AccountMapping(cfg);
                OrderMapping(cfg);
            });
            // Throws if any destination member is neither mapped by name nor configured, which is
            // why the maps below ignore the members they leave unset.
            Mapper.AssertConfigurationIsValid();
        }

        private static void ProductMapping(IMapperConfigurationExpression cfg)
        {
            // Quantity is ignored because a product alone carries no quantity; only the
            // OrderDetail map below fills it.
            cfg.CreateMap<Product, ProductModel>()
                .ForMember(x => x.Category, opt => opt.MapFrom(from => from.Category.Name))
                .ForMember(x => x.HasPhoto, opt => opt.MapFrom(from => from.Photo != null))
                .ForMember(x => x.Quantity, opt => opt.Ignore());

            cfg.CreateMap<Product, EditProductModel>()
                .ForMember(x => x.Photo, opt => opt.Ignore())
                .ForMember(x => x.Categories, opt => opt.Ignore());

        }

        private static void AccountMapping(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<User, ProfileModel>();
            // When a profile is mapped onto an existing User, the ignored email, id, password,
            // roles and orders keep their current values.
            cfg.CreateMap<ProfileModel, User>()
                .ForMember(x => x.Email, opt => opt.Ignore())
                .ForMember(x => x.Id, opt => opt.Ignore())
                .ForMember(x => x.Password, opt => opt.Ignore())
                .ForMember(x => x.UserRoles, opt => opt.Ignore())
                .ForMember(x => x.Orders, opt => opt.Ignore());
        }


        private static void OrderMapping(IMapperConfigurationExpression cfg)
        {

            // Turns a cart entry of product id and quantity into a detail line, so the pair {5, 2}
            // gives ProductId 5 and Quantity 2; the order links are left for the caller to set.
            cfg.CreateMap<KeyValuePair<int, int>, OrderDetail>()
                .ForMember(x => x.ProductId, opt => opt.MapFrom(from => from.Key))
                .ForMember(x => x.Quantity, opt => opt.MapFrom(from => from.Value))
                .ForMember(x => x.Order, opt => opt.Ignore())
                .ForMember(x => x.OrderId, opt => opt.Ignore())
                .ForMember(x => x.Product, opt => opt.Ignore())
                .ForMember(x => x.Id, opt => opt.Ignore());

            cfg.CreateMap<OrderDetail, ProductModel>()
                .ForMember(x => x.Category, opt => opt.MapFrom(from => from.Product.Category.Name))
                .ForMember(x => x.Description, opt => opt.MapFrom(from => from.Product.Description))
                .ForMember(x => x.Id, opt => opt.MapFrom(from => from.Product.Id))
                .ForMember(x => x.Name, opt => opt.MapFrom(from => from.Product.Name))
                .ForMember(x => x.HasPhoto, opt => opt.MapFrom(from => from.Product.Photo != null))
                .ForMember(x => x.Price, opt => opt.MapFrom(from => from.Product.Price))
                .ForMember(x => x.Quantity, opt => opt.MapFrom(from => from.Quantity));

            // Names are joined with single spaces, so an empty middle name leaves two spaces.
            // TotalValue sums quantity times price over the details, so 2 at 10 plus 1 at 3 gives
            // 23.
            cfg.CreateMap<Order, OrderModel>()
                .ForMember(x => x.OrderStatus, opt => opt.MapFrom(from => from.OrderStatus.ToString()))
                .ForMember(x => x.User, opt => opt.MapFrom(from => string.Format("{0} {1} {2}", from.User.FirstName, from.User.SecondName, from.User.LastName)))
                .ForMember(x => x.RealizedBy, opt => opt.MapFrom(from => string.Format("{0} {1} {2}", from.RealizedBy.FirstName, from.RealizedBy.SecondName, from.RealizedBy.LastName)))
                .ForMember(x => x.Products, opt => opt.MapFrom(from => from.OrderDetails))
                .ForMember(x => x.TotalValue, opt => opt.MapFrom(from => from.OrderDetails.Sum(q => q.Quantity * q.Product.Price)));
        }
    }
}
