/*
 * Handles sign-in, sign-out, registration and profile editing. Credential checks and saving go
 * through IAccountService, and the signed-in identity is a forms-authentication cookie whose name
 * is the user's email. Later requests find the user by matching that email against
 * HttpContext.User.Identity.Name. GET actions render a blank model. POST actions bind the form
 * into a model with TryUpdateModel and redisplay the same view with errors when binding,
 * validation or the service call fails.
 */
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using AutoMapper;
using WebStore.Domain.Entities;
using WebStore.Infrastructure.Service.Interface;
using WebStore.Web.App.Models.Account;
using WebStore.Web.App.Utility.Attributes;
using WebStore.Web.App.Utility.Enum;
using WebStore.Web.App.Utility.Extensions;

namespace WebStore.Web.App.Controllers
{
    public class AccountController : BaseController
    {
        private readonly IAccountService _accountService;

        public AccountController(Entities entities, IAccountService accountService) : base(entities)
        {
            _accountService = accountService;
        }

        public ViewResult LogOn()
            => View(new LogOnModel());


        [ActionName("LogOn")]
        [HttpPost]
        public ActionResult LogOnPost(string returnUrl)
        {

            var logOnModel = new LogOnModel();
            
            string message;

            // Binding fills the empty model from the posted form. On a binding or validation
            // failure the view is shown again with the entered values and field errors.
            if (!TryUpdateModel(logOnModel) || !ModelState.IsValid)
                return View(logOnModel);

            if (!_accountService.LogOn(logOnModel.Email, logOnModel.Password, out message))
            {
                // The empty key makes the service's message a model-level error, so it appears in
                // the validation summary rather than beside one field.
                ModelState.AddModelError("", message);
                return View(logOnModel);
            }
            // The email becomes the identity name, which Profile, ProfilePost and
            // BaseController.CurrentUser use to find the user. The true argument makes the cookie
            // persistent.
            FormsAuthentication.SetAuthCookie(logOnModel.Email, true);
            // A null, empty or off-site returnUrl is not followed. In those cases the user lands
            // on Home/Index instead.
            if (!Url.IsLocalUrl(returnUrl))
                return RedirectToRoute("default", new { controller = "Home", action = "Index" });
            return Redirect(returnUrl);
        }

        [Authorize]
        public ActionResult LogOut()
        {
            FormsAuthentication.SignOut();

            return RedirectToRoute("default", new { controller = "Home", action = "Index" });
        }

        [Authorize]
        public ViewResult Profile()
        {
            var user = _entities.Users.FirstOrDefault(x => x.Email == HttpContext.User.Identity.Name);

            return View(Mapper.Map<ProfileModel>(user));
        }

        [Authorize]
        [ActionName("Profile")]
        [HttpPost]
        public ViewResult ProfilePost()
        {
            var user = _entities.Users.FirstOrDefault(x => x.Email == HttpContext.User.Identity.Name);

            // The model is filled from the stored user first, so fields missing from the post keep
            // their stored values before binding overwrites the posted ones.
            var model = Mapper.Map<ProfileModel>(user);

            if (!TryUpdateModel(model) || !ModelState.IsValid)
                return View(model);

            // The update is keyed by the identity name rather than by any value in the posted
            // model.
            _accountService.Update(HttpContext.User.Identity.Name, model.FirstName, model.SecondName, model.LastName, model.AddressLine, model.City, model.PostalCode);

            return View(model);
        }

        public ViewResult Register()
            => View(new RegisterModel());


        [ActionName("Register")]
        [HttpPost]
        public ActionResult RegisterPost()
        {
            var registerModel = new RegisterModel();

            string message;
            if (!TryUpdateModel(registerModel) || !ModelState.IsValid)
                return View(registerModel);

            if (!_accountService.Register(registerModel.Email, registerModel.Password, out message))
            {
                ModelState.AddModelError("", message);
                return View(registerModel);
            }
            // The message is stored in TempData, so it survives the redirect that follows.
            CreateMessage("You have succesfully created your account", ClientMessageType.Information);
            return RedirectToAction("Index", "Home");
        }
    }
}
