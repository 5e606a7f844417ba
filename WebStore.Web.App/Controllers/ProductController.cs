/*
 * Public catalogue pages: a product list and each product's photo, both read from the Entities
 * context given to the constructor.
 */
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using WebStore.Domain.Entities;
using WebStore.Web.App.Models.Product;

namespace WebStore.Web.App.Controllers
{
    public class ProductController : BaseController
    {
        public ProductController(Entities entities) : base(entities)
        {
        }

        /// <summary>
        /// A null category lists every product not marked deleted. ToList runs the query first, so
        /// Mapper maps to ProductModel in memory rather than in SQL.
        /// </summary>
        public ViewResult List(string category)
            => View(_entities.Products.Where(x => !x.IsDeleted && (category == null || x.Category.Name == category))
                .ToList().Select(Mapper.Map<ProductModel>));

        public FileContentResult Photo(int id)
            => File(_entities.Products.First(x => x.Id == id).Photo, "image/jpeg");
    }
}
