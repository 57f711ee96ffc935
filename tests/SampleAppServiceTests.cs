/*
 * Checks that the sample service's plain call returns 42 to anyone, while its authorized call
 * throws UnauthorizedAccessException until the test base signs a caller in.
 */
using QuaviNia.XTime.Course.Samples;

namespace QuaviNia.XTime.Course.Tests;

public class SampleAppServiceTests : CourseTestBase
{
    [Fact]
    public async Task GetAsync_answers_anyone_and_GetAuthorizedAsync_only_a_signed_in_caller()
    {
        var service = Get<ISampleAppService>();
        Assert.Equal(42, (await service.GetAsync()).Value);
        await Assert.ThrowsAsync<UnauthorizedAccessException>(service.GetAuthorizedAsync);

        // The same service instance is reused, so this sign-in alone must turn the earlier refusal
        // into success.
        SignIn();
        Assert.Equal(42, (await service.GetAuthorizedAsync()).Value);
    }
}
