using System.Linq;

namespace WebStore.Web.App.Controllers
{
  public class HomeController : BaseController
  {
    public HomeController(WebStore.Domain.Entities.Entities entities)
      : base(entities)
    {
    }

    public System.Web.Mvc.ActionResult Index()
    {
      return (System.Web.Mvc.ActionResult) this.View();
    }

    public System.Web.Mvc.PartialViewResult Menu(string category = null)
    {
        // Stays null when no category is given.
        ViewBag.SelectedCategory = category;
      // Sorting happens in the database before names are projected; the query runs only when the
      // view enumerates it, so the context must still be open then.
      return this.PartialView((object) _entities.Categories.OrderBy<WebStore.Domain.Entities.Model.Category, string>((System.Linq.Expressions.Expression<System.Func<WebStore.Domain.Entities.Model.Category, string>>) (x => x.Name)).Select<WebStore.Domain.Entities.Model.Category, string>((System.Linq.Expressions.Expression<System.Func<WebStore.Domain.Entities.Model.Category, string>>) (x => x.Name)));
    }
    public System.Web.Mvc.ViewResult Permission()
    {
      return (System.Web.Mvc.ViewResult)this.View();
    }
  }
}
