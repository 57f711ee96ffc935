using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Course.Tests;

/// <summary>Builds the ABP application as the example does, one per test.</summary>
public abstract class CourseTestBase : IDisposable
{
    private readonly IAbpApplicationWithInternalServiceProvider _application = AbpApplicationFactory.Create<CourseApplicationModule>();

    protected CourseTestBase()
    {
        _application.Initialize();
    }

    protected T Get<T>() => _application.ServiceProvider.GetRequiredService<T>();

    protected void SignIn(params string[] permissions) => Get<CurrentUser>().SignIn(permissions);

    /// <summary>A read permission with its Create, Update and Delete children.</summary>
    protected static string[] WithChildren(string permission)
        => [permission, permission + ".Create", permission + ".Update", permission + ".Delete"];

    public void Dispose() => _application.Dispose();
}
