/*
 * Manages a shopping cart kept in session state: adding or removing single units, showing a
 * summary, and checking out. Checkout turns the cart into order details for IOrderService. It also
 * lists the signed-in user's past orders and shows their details. GetCart creates the cart on
 * first use, so each action sees the same instance for the whole session.
 */
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using WebStore.Domain.Entities;
using WebStore.Infrastructure.Service.Interface;
using WebStore.Web.App.Models.Cart;
using WebStore.Web.App.Utility.Attributes;
using WebStore.Web.App.Utility.Enum;
using WebStore.Web.App.Utility.Extensions;
using WebStore.Web.App.Utility.Other;

namespace WebStore.Web.App.Controllers
{
    public class CartController : BaseController
    {
        private readonly IOrderService _orderService;

        public CartController(Entities entities, IOrderService orderService) : base(entities)
        {
            _orderService = orderService;
        }

        [Authorize]
        public ViewResult Orders()
        {
            var model = new OrdersModel()
            {
                Orders = CurrentUser.Orders.Select(Mapper.Map<OrderModel>)
            };
            return View(model);
        }

        [Authorize]
        public ActionResult Order(int id)
        {
            // The id is checked against the current user's orders, so an order belonging to
            // someone else returns 404.
            if (!CurrentUser.Orders.Any(x => x.Id == id))
                return HttpNotFound();

            return View(Mapper.Map<OrderModel>(CurrentUser.Orders.FirstOrDefault(x => x.Id == id)));
        }

        public ViewResult Summary(string returnUrl)
        {
            return View(new SummaryModel()
            {
                Cart = GetCart(),
                ReturnUrl = returnUrl
            });
        }

        public ViewResult CheckoutSummary(Cart cart)
        {
            return View(GetCart());
        }

        [Authorize]
        public ActionResult Checkout()
        {
            var cart = GetCart();
            // An empty cart is not sent to the service. Instead an error message is queued and the
            // user is still redirected to Orders.
            if (cart.Orders.Any())

            {
                // The cart is converted to order details and cleared only after the service
                // reports success.
                if (!_orderService.Checkout(CurrentUser.Id, GetCart().ToOrderDetails()))
                {
                    CreateMessage("Something goes wrong", ClientMessageType.Error);
                    return View();
                }
                cart.Clear();
            }
            else
            {
                CreateMessage("Cart is empty", ClientMessageType.Error);
            }
            return RedirectToAction("Orders", "Cart");
        }

        public RedirectToRouteResult Add(int id, string returnUrl)
        {
            var product = _entities.Products.FirstOrDefault(x => x.Id == id);
            // An unknown product id is ignored. A known one adds a quantity of 1.
            if (product != null)
                GetCart().Add(product, 1);
            return RedirectToAction("Summary", new { returnUrl });
        }

        public RedirectToRouteResult Remove(int id, string returnUrl)
        {
            // Removes one unit of the product with this id.
            GetCart().Remove(id, 1);
            return RedirectToAction("Summary", new { returnUrl });
        }

        private Cart GetCart()
        {
            // The cart is stored under the "Cart" session key and created on first access.
            var cart = (Cart)Session["Cart"];

            if (cart == null)
            {
                cart = new Cart();
                Session["Cart"] = cart;
            }
            return cart;
        }
    }
}
