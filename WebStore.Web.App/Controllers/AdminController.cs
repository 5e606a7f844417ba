/*
 * Administrator pages for paging through orders, viewing, rejecting or realizing an order, and
 * creating, editing or deleting products. Reads go straight to the Entities context. Every
 * state-changing POST needs an anti-forgery token, delegates to IAdminService and then redirects.
 * Order decisions pass the acting administrator's CurrentUser.Id to the service. The product
 * editor builds its model the same way on GET and POST, so a failed POST can redisplay the form
 * complete.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Enum;
using WebStore.Infrastructure.Service.Interface;
using WebStore.Web.App.Models.Admin;
using WebStore.Web.App.Models.Cart;
using WebStore.Web.App.Utility.Attributes;
using WebStore.Web.App.Utility.Enum;
using WebStore.Web.App.Utility.Extensions;
using WebStore.Web.App.Utility.Helpers;
using WebStore.Web.App.Utility.Other;

namespace WebStore.Web.App.Controllers
{
    [Role(RoleType.Administrator)]
    public class AdminController : BaseController
    {
        /// <summary>
        /// Number of orders shown per page in the Orders list.
        /// </summary>
        private const int PageSize = 2;

        private readonly IAdminService _adminService;

        public AdminController(Entities entities, IAdminService adminService) : base(entities)
        {
            _adminService = adminService;
        }

        public ViewResult Orders(int page = 1)
        {
            var model = new OrdersModel()
            {
                PagingInfo = new PagingInfo()
                {
                    CurrentPage = page,
                    ItemsPerPage = PageSize,
                    TotalItems = _entities.Orders.Count()
                },
                Orders = _entities.Orders.OrderBy(x => x.Id).Skip((page - 1) * PageSize).Take(PageSize).ToList().Select(Mapper.Map<OrderModel>).ToList()
            };
            return View(model);
        }

        public ViewResult Order(int id)
            => View(Mapper.Map<OrderModel>(_entities.Orders.FirstOrDefault(x => x.Id == id)));

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult RejectOrder(int id)
        {
            _adminService.RejectOrder(id, CurrentUser.Id);
            return RedirectToAction("Orders");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult RealizeOrder(int id)
        {
            _adminService.RealizeOrder(id, CurrentUser.Id);
            return RedirectToAction("Orders");
        }

        [Authorize]
        public ViewResult EditProduct(int? id)
        {
            EditProductModel model;

            // A null id means a new, blank product. Otherwise the stored product is mapped onto a
            // fresh model.
            if (id == null)
                model = new EditProductModel();
            else
                Mapper.Map(_entities.Products.FirstOrDefault(x => x.Id == id), model = new EditProductModel());

            // Category ids are written with the invariant culture, so the dropdown values are
            // plain integers that bind back to CategoryId.
            model.Categories =
                _entities.Categories.ToList()
                    .Select(
                        x => new SelectListItem() { Text = x.Name, Value = x.Id.ToString(CultureInfo.InvariantCulture) });

            return View(model);
        }

        [HttpPost]
        [Authorize]
        [ValidateAntiForgeryToken]
        [ActionName("EditProduct")]
        public ActionResult EditProductPost(int? id)
        {
            EditProductModel model;
            string message;

            // The model is rebuilt here just as in the GET action. Fields absent from the post
            // keep the product's values, and Categories is filled in case the view has to be
            // redisplayed.
            if (id == null)
            {
                model = new EditProductModel();
            }
            else
            {
                Mapper.Map(_entities.Products.FirstOrDefault(x => x.Id == id), model = new EditProductModel());
            }

            model.Categories =
                _entities.Categories.ToList()
                    .Select
                    (
                        x => new SelectListItem() { Text = x.Name, Value = x.Id.ToString(CultureInfo.InvariantCulture) }
                    );

            if (!TryUpdateModel(model) || !ModelState.IsValid)
                return View(model);

            // The id is passed on as given, including null. Creating versus updating is left to
            // the service. The photo is converted to bytes only when a file was uploaded;
            // otherwise null is passed.
            if (!_adminService.EditProduct(id, model.Name, model.Description, model.Price, model.CategoryId, model.Photo != null ? model.Photo.ToBytes() : null, out message))
            {
                ModelState.AddModelError("", message);
                return View(model);
            }
            // The id decides which confirmation is shown, since a null id meant a new product.
            if (id == null)
                CreateMessage("Product has been created", ClientMessageType.Information);
            else
                CreateMessage("Product has been edited", ClientMessageType.Information);

            return RedirectToAction("List", "Product");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteProduct(int id)
        {
            _adminService.DeleteProduct(id);

            return RedirectToAction("List", "Product");
        }
    }
}
