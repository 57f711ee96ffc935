/*
 * Base for the module's application services, pointing text lookup at CourseResource and object
 * mapping at the mappings registered for CourseApplicationModule.
 */
using QuaviNia.XTime.Course.Localization;
using Volo.Abp.Application.Services;

namespace QuaviNia.XTime.Course;

/* Inherit your application services from this class.
 */
public abstract class CourseAppService : ApplicationService
{
    protected CourseAppService()
    {
        LocalizationResource = typeof(CourseResource);
        ObjectMapperContext = typeof(CourseApplicationModule);
    }
}
