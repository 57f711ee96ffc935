/*
 * Tests the proxy's [Authorize] checks on the course services: a refused call throws
 * UnauthorizedAccessException before the service runs, so it changes nothing. Each test signs in
 * with an exact permission list, with no children added.
 */
using QuaviNia.XTime.Course.Course;
using QuaviNia.XTime.Course.Course.Admin.Dtos;
using QuaviNia.XTime.Site.Site;
using Volo.Abp.Application.Dtos;
using App = QuaviNia.XTime.Course.Course.App.Dtos;

namespace QuaviNia.XTime.Course.Tests;

public class PermissionTests : CourseTestBase
{
    [Fact]
    public async Task Crud_policy_refused_changes_nothing_and_granted_passes()
    {
        // With read and Create only, Update and Delete are expected to be refused, and the row
        // survives both attempts.
        SignIn("Course.AlbumCategories", "Course.AlbumCategories.Create");
        var service = Get<IAlbumCategoriesAppService>();
        var created = await service.CreateAsync(new App.AlbumCategoriesCreateDto { AlbumId = Guid.NewGuid() });

        var key = new AlbumCategoriesKey { AlbumId = created.AlbumId };
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => service.DeleteAsync(key));
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => service.UpdateAsync(key, new App.AlbumCategoriesUpdateDto()));
        Assert.Equal(created.AlbumId, (await service.GetAsync(key)).AlbumId);
    }

    [Fact]
    public async Task Admin_class_and_method_policies_both_must_pass()
    {
        // The channel goes straight into the repository, which the proxy does not guard.
        var channel = await Get<IChannelsRepository>().InsertAsync(new Channels { Title = "Channel" });
        var service = Get<IAlbumsAdminAppService>();
        var input = new AlbumsCreateDto { ChannelId = channel.Id };

        // The Create child alone fails the class policy, and the parent alone fails the method
        // policy. The page read afterwards, which the parent alone allows, shows that no album was
        // added.
        SignIn("Course.Admin.Albums.Create");
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => service.InsertAsync(input));
        SignIn("Course.Admin.Albums");
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => service.InsertAsync(input));
        Assert.Equal(0, (await service.GetPageAsync(new AlbumsPageRequestDto())).Data.TotalCount);

        // With both permissions, the insert succeeds.
        SignIn("Course.Admin.Albums", "Course.Admin.Albums.Create");
        Assert.Equal(Enum.ResponseStatus.Success, (await service.InsertAsync(input)).Status);
    }

    [Fact]
    public async Task Nobody_signed_in_is_refused_every_checked_call()
    {
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => Get<IAlbumsAppService>().GetListAsync(new PagedAndSortedResultRequestDto()));
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => Get<IAlbumVideosAdminAppService>().GetAsync(Guid.NewGuid()));
    }
}
