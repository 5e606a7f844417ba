// Stand-in for the Unity.Mvc3 package: MVC's dependency resolver over a Unity container.
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Unity;

namespace Unity.Mvc3
{
    public class UnityDependencyResolver : IDependencyResolver
    {
        private readonly IUnityContainer _container;

        public UnityDependencyResolver(IUnityContainer container)
        {
            _container = container;
        }

        // MVC asks for many optional services; what the container cannot build answers null.
        public object GetService(Type serviceType)
        {
            try
            {
                return _container.Resolve(serviceType);
            }
            catch (ResolutionFailedException)
            {
                return null;
            }
        }

        public IEnumerable<object> GetServices(Type serviceType) => _container.ResolveAll(serviceType);
    }
}
