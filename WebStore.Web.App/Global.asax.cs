/*
 * At application start, registers the controller/action/id route, which defaults to Home/Index,
 * and then runs Bootstrapper.Run.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace WebStore.Web.App
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            Bootstrapper.Run();
        }
    }
}
