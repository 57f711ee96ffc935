/*
 * Declares the application module, whose DependsOn list makes ABP start the listed domain,
 * contract, identity and AutoMapper modules before this one.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Identity;
using Volo.Abp.Modularity;
using QuaviNia.XTime.Module;
using QuaviNia.XTime.Site;

namespace QuaviNia.XTime.Course;

[DependsOn(
    typeof(CourseDomainModule),
     typeof(CourseApplicationContractsModule),
  typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule),
    typeof(SiteDomainModule),
    typeof(SiteApplicationContractsModule),
      typeof(AbpIdentityApplicationModule),
        typeof(ModuleDomainModule),
        typeof(ModuleApplicationContractsModule)
    )]
public class CourseApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Registers AutoMapper as the object mapper for the context that CourseAppService selects.
        context.Services.AddAutoMapperObjectMapper<CourseApplicationModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            // Loads every Profile in this module's assembly; with validate set to false, the maps
            // are not checked for unmapped members at startup.
            options.AddMaps<CourseApplicationModule>(validate: false);
        });
    }
}
