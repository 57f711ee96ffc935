/*
 * One empty class; nothing here gives it members or attributes.
 */
namespace QuaviNia.XTime.Course.Localization;

public class CourseResource
{
}
