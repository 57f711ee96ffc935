// Stand-in for ABP's AbpDddApplicationModule and its authorization interceptor (not served by NuGet
// here). Microsoft's container has no property injection, so this module creates each application
// service itself and hands it the service provider; a service whose class or methods carry
// [Authorize] is returned behind a proxy that checks those attributes before each interface call
// and runs the call in its own unit of work.
using System.Reflection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Services;
using Volo.Abp.Modularity;
using Volo.Abp.Uow;
using Volo.Abp.Users;

namespace Volo.Abp.Application;

public class AbpDddApplicationModule : AbpModule
{
    public override void PostConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        for (var i = 0; i < services.Count; i++)
        {
            var descriptor = services[i];
            var type = descriptor.IsKeyedService ? null : descriptor.ImplementationType;
            if (type != null && typeof(ApplicationService).IsAssignableFrom(type))
            {
                // Looked up once here, not on every resolve: only calls through an interface can be proxied.
                var proxiedInterface = descriptor.ServiceType.IsInterface
                    && (type.IsDefined(typeof(AuthorizeAttribute), true)
                        || type.GetMethods().Any(m => m.IsDefined(typeof(AuthorizeAttribute), true)))
                    ? descriptor.ServiceType
                    : null;
                services[i] = ServiceDescriptor.Describe(descriptor.ServiceType,
                    provider => CreateService(provider, type, proxiedInterface), descriptor.Lifetime);
            }
        }
    }

    private static object CreateService(IServiceProvider provider, Type type, Type proxiedInterface)
    {
        var service = (ApplicationService)ActivatorUtilities.CreateInstance(provider, type);
        service.ServiceProvider = provider;
        return proxiedInterface != null ? AuthorizationProxy.Create(proxiedInterface, service) : service;
    }
}

public class AuthorizationProxy : DispatchProxy
{
    private ApplicationService _target;

    public static object Create(Type interfaceType, ApplicationService target)
    {
        var proxy = (AuthorizationProxy)DispatchProxy.Create(interfaceType, typeof(AuthorizationProxy));
        proxy._target = target;
        return proxy;
    }

    protected override object Invoke(MethodInfo method, object[] args)
    {
        var map = _target.GetType().GetInterfaceMap(method.DeclaringType);
        var implementation = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, method)];
        var currentUser = _target.ServiceProvider.GetRequiredService<CurrentUser>();
        foreach (var attribute in _target.GetType().GetCustomAttributes<AuthorizeAttribute>(true)
                     .Concat(implementation.GetCustomAttributes<AuthorizeAttribute>(true)))
        {
            currentUser.Check(attribute.Policy);
        }
        var outer = UnitOfWork.Current;
        UnitOfWork.Current = new UnitOfWork();
        try
        {
            return implementation.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        finally
        {
            UnitOfWork.Current = outer;
        }
    }
}
