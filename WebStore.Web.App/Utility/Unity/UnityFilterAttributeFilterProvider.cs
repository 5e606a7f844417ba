/*
 * MVC gets the filter attributes of a controller and of an action from the base provider. Both
 * overrides pass those attributes through BuildUp before MVC runs the filters, so RoleAttribute
 * already has its Entities property when it authorizes. The container is supplied once, at
 * construction, and is used on every lookup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Unity;

namespace WebStore.Web.App.Utility.Unity
{
    /// <summary>
    /// Builds filter attributes up from the container, so their [Dependency] properties are set.
    /// </summary>
    public class UnityFilterAttributeFilterProvider : FilterAttributeFilterProvider
    {
        private readonly IUnityContainer _container;

        public UnityFilterAttributeFilterProvider(IUnityContainer container)
        {
            _container = container;
        }

        protected override IEnumerable<FilterAttribute> GetControllerAttributes(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
            => BuildUp(base.GetControllerAttributes(controllerContext, actionDescriptor));

        protected override IEnumerable<FilterAttribute> GetActionAttributes(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
            => BuildUp(base.GetActionAttributes(controllerContext, actionDescriptor));

        /// <summary>
        /// ToList builds each attribute up once per lookup, instead of again every time the
        /// returned sequence is enumerated.
        /// </summary>
        private IEnumerable<FilterAttribute> BuildUp(IEnumerable<FilterAttribute> attributes)
            => attributes.Select(x => (FilterAttribute)_container.BuildUp(x.GetType(), x)).ToList();
    }
}
