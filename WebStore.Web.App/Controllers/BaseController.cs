/*
 * Base for the site's controllers. It holds the shared Entities context and lazily loads the
 * signed-in user. It also queues one-time messages in TempData and lets views check roles through
 * ViewBag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using WebStore.Domain.Entities;
using WebStore.Domain.Entities.Enum;
using WebStore.Web.App.Utility.Enum;
using WebStore.Web.App.Utility.Other;

namespace WebStore.Web.App.Controllers
{
    public class BaseController : Controller
    {
        private const string ClientMessageKey = "ClientMessage";
        protected readonly Entities _entities;

        private Domain.Entities.Model.User _currentUser;

        public BaseController(Entities entities)
        {
            _entities = entities;
            // Set in the constructor so every view can call ViewBag.IsInRole(role).
            ViewBag.IsInRole = new Func<RoleType, bool>(IsInRole);
        }

        /// <summary>
        /// The user is looked up by identity name on first use and cached for this controller
        /// instance. A null result is not cached, so anonymous requests query again on each access.
        /// </summary>
        public Domain.Entities.Model.User CurrentUser => 
            _currentUser ?? (_currentUser = _entities.Users.FirstOrDefault(x => x.Email == HttpContext.User.Identity.Name));


        protected void CreateMessage(string message, ClientMessageType messageType)
        {
            // The list is created on the first message; later messages in the same request are
            // appended to it.
            if (TempData[ClientMessageKey] == null)
                TempData[ClientMessageKey] = new List<ClientMessage>();

            ((List<ClientMessage>) TempData[ClientMessageKey]).Add(new ClientMessage()
            {
                Message = message,
                ClientMessageType =  messageType
            });
        }

        private bool IsInRole(RoleType role)
        {
            // Returns false when no signed-in user is found, so anonymous visitors are in no role.
            return CurrentUser != null && CurrentUser.UserRoles.Any(x => x.Role.RoleType == role);
        }
    }
}
