using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Unity;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Enum;

namespace WebStore.Web.App.Utility.Attributes
{
    /// <summary>
    /// Lets in only users with the role: anonymous ones go to the log-on page, the others to Home/Permission.
    /// </summary>
    // Not AllowMultiple, so MVC runs it once, not again for the default attribute provider's copy.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class RoleAttribute : AuthorizeAttribute
    {
        private readonly RoleType _role;

        public RoleAttribute(RoleType role)
        {
            _role = role;
        }

        // Set by the UnityFilterAttributeFilterProvider.
        [Dependency]
        public Entities Entities { get; set; }

        protected override bool AuthorizeCore(HttpContextBase httpContext)
            => base.AuthorizeCore(httpContext) && Entities.Users.Any(x => x.Email == httpContext.User.Identity.Name
                   && x.UserRoles.Any(r => r.Role.RoleType == _role));

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            if (filterContext.HttpContext.User.Identity.IsAuthenticated)
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "Home", action = "Permission" }));
            else
                base.HandleUnauthorizedRequest(filterContext);
        }
    }
}
