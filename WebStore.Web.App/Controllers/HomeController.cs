/*
 * Serves the home page, a permission page, and a category menu partial, reading categories from
 * the entity context handed to the base controller.
 */
using System.Linq;
using System.Web.Mvc;
using WebStore.Domain.Entities;

namespace WebStore.Web.App.Controllers
{
    public class HomeController : BaseController
    {
        public HomeController(Entities entities)
            : base(entities)
        {
        }

        public ActionResult Index()
        {
            return View();
        }

        public PartialViewResult Menu(string category = null)
        {
            // Null when the request names no category.
            ViewBag.SelectedCategory = category;
            // The model is just the category names, sorted alphabetically.
            return PartialView(_entities.Categories.OrderBy(x => x.Name).Select(x => x.Name));
        }
        public ViewResult Permission()
        {
            return View();
        }
    }
}
