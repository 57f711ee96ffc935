/*
 * Two ABP module classes with empty bodies and no attributes.
 */
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Course
{
    public class CourseDomainModule : AbpModule
    {
    }

    public class CourseApplicationContractsModule : AbpModule
    {
    }
}
