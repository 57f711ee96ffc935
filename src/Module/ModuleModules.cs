/*
 * Declares two ABP modules, both empty and without dependency attributes.
 */
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Module
{
    public class ModuleDomainModule : AbpModule
    {
    }

    public class ModuleApplicationContractsModule : AbpModule
    {
    }
}
