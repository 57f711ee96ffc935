/*
 * Sample service that returns a fixed value through an already completed task; GetAuthorizedAsync
 * differs only in requiring an authenticated caller.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp;

namespace QuaviNia.XTime.Course.Samples;

public class SampleAppService : CourseAppService, ISampleAppService
{
    public Task<SampleDto> GetAsync()
    {
        // No await is needed, so Task.FromResult wraps the result directly.
        return Task.FromResult(
            new SampleDto {
                Value = 42
            }
        );
    }

    [Authorize]
    public Task<SampleDto> GetAuthorizedAsync()
    {
        return Task.FromResult(
            new SampleDto {
                Value = 42
            }
        );
    }
}
