// Stand-ins for ABP parts not served by NuGet here that no job needs beyond their names:
// the unit-of-work attribute (the in-memory store has no transaction) and the identity module.
using Volo.Abp.Modularity;

namespace Volo.Abp.Uow
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class UnitOfWorkAttribute : Attribute
    {
    }
}

namespace Volo.Abp.Identity
{
    public class AbpIdentityApplicationModule : AbpModule
    {
    }
}
