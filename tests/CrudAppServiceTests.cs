/*
 * Tests the CRUD application services for albums, album videos and the keyed link rows, each
 * reached through the authorization proxy after signing in with that entity's permission and its
 * Create, Update and Delete children. Unlike the admin services, these throw KeyNotFoundException
 * for a missing row. AlbumInfos, AlbumCategories and AlbumTags are addressed by key objects
 * instead of a Guid, and their tests check that get, update and delete match on the whole key.
 * Lists are read with AllRows so that one page holds every row.
 */
using QuaviNia.XTime.Course.Course;
using QuaviNia.XTime.Course.Course.App.Dtos;
using Volo.Abp.Application.Dtos;

namespace QuaviNia.XTime.Course.Tests;

public class CrudAppServiceTests : CourseTestBase
{
    /// <summary>
    /// Shared by all tests and never changed. A MaxResultCount of 100 lifts the default of 10 well
    /// above any row count here.
    /// </summary>
    private static readonly PagedAndSortedResultRequestDto AllRows = new() { MaxResultCount = 100 };

    [Fact]
    public async Task Albums_create_get_list_update_delete()
    {
        SignIn(WithChildren("Course.Albums"));
        var service = Get<IAlbumsAppService>();

        // The returned id is expected to be filled even though the input carries none.
        var created = await service.CreateAsync(new AlbumsCreateDto { Title = "First", Sort = 3 });
        Assert.NotEqual(Guid.Empty, created.Id);
        Assert.Equal("First", (await service.GetAsync(created.Id)).Title);
        Assert.Equal(created.Id, Assert.Single((await service.GetListAsync(AllRows)).Items).Id);

        // Update returns the new values, and a fresh GetAsync shows that Sort was stored as well.
        var updated = await service.UpdateAsync(created.Id, new AlbumsUpdateDto { Title = "Second", Sort = 4 });
        Assert.Equal(("Second", 4), (updated.Title, (await service.GetAsync(created.Id)).Sort));

        await service.DeleteAsync(created.Id);
        Assert.Equal(0, (await service.GetListAsync(AllRows)).TotalCount);
    }

    [Fact]
    public async Task AlbumVideos_create_get_list_update_delete()
    {
        SignIn(WithChildren("Course.AlbumVideos"));
        var service = Get<IAlbumVideosAppService>();
        var albumId = Guid.NewGuid();

        // The AlbumId matches no album, and the CRUD service is expected not to check it.
        var created = await service.CreateAsync(new AlbumVideosCreateDto { AlbumId = albumId, Title = "Intro" });
        Assert.NotEqual(Guid.Empty, created.Id);
        Assert.Equal(albumId, (await service.GetAsync(created.Id)).AlbumId);
        Assert.Equal(created.Id, Assert.Single((await service.GetListAsync(AllRows)).Items).Id);

        await service.UpdateAsync(created.Id, new AlbumVideosUpdateDto { AlbumId = albumId, Title = "Outro" });
        Assert.Equal("Outro", (await service.GetAsync(created.Id)).Title);

        await service.DeleteAsync(created.Id);
        Assert.Empty((await service.GetListAsync(AllRows)).Items);
    }

    [Fact]
    public async Task AlbumInfos_create_get_list_update_delete_by_album()
    {
        SignIn(WithChildren("Course.AlbumInfos"));
        var service = Get<IAlbumInfosAppService>();
        var key = new AlbumInfosKey { AlbumId = Guid.NewGuid() };
        // A row for another album is created first, so the lookups and the delete must select by
        // AlbumId and leave that row, with Content other, behind.
        await service.CreateAsync(new AlbumInfosCreateDto { AlbumId = Guid.NewGuid(), Content = "other" });

        await service.CreateAsync(new AlbumInfosCreateDto { AlbumId = key.AlbumId, Content = "old" });
        Assert.Equal("old", (await service.GetAsync(key)).Content);
        Assert.Equal(2, (await service.GetListAsync(AllRows)).TotalCount);

        // The update is addressed by key and changes Content only for that album.
        await service.UpdateAsync(key, new AlbumInfosUpdateDto { AlbumId = key.AlbumId, Content = "new" });
        Assert.Equal("new", (await service.GetAsync(key)).Content);

        await service.DeleteAsync(key);
        Assert.Equal("other", Assert.Single((await service.GetListAsync(AllRows)).Items).Content);
    }

    [Fact]
    public async Task AlbumCategories_delete_of_one_pair_leaves_the_albums_other_pair()
    {
        SignIn(WithChildren("Course.AlbumCategories"));
        var service = Get<IAlbumCategoriesAppService>();
        var albumId = Guid.NewGuid();
        var (first, second, third) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        // Both rows share the album and differ only in CategoryId, so each key needs both parts.
        await service.CreateAsync(new AlbumCategoriesCreateDto { AlbumId = albumId, CategoryId = first });
        await service.CreateAsync(new AlbumCategoriesCreateDto { AlbumId = albumId, CategoryId = second });

        Assert.Equal(second, (await service.GetAsync(new AlbumCategoriesKey { AlbumId = albumId, CategoryId = second })).CategoryId);
        Assert.Equal(2, (await service.GetListAsync(AllRows)).TotalCount);
        var secondKey = new AlbumCategoriesKey { AlbumId = albumId, CategoryId = second };
        // Updating through second's key moves that row to third. Deleting first's pair then leaves
        // only the third pair.
        await service.UpdateAsync(secondKey, new AlbumCategoriesUpdateDto { AlbumId = albumId, CategoryId = third });

        await service.DeleteAsync(new AlbumCategoriesKey { AlbumId = albumId, CategoryId = first });
        Assert.Equal(third, Assert.Single((await service.GetListAsync(AllRows)).Items).CategoryId);
    }

    [Fact]
    public async Task AlbumTags_delete_of_one_pair_leaves_the_albums_other_pair()
    {
        SignIn(WithChildren("Course.AlbumTags"));
        var service = Get<IAlbumTagsAppService>();
        var albumId = Guid.NewGuid();
        var (first, second, siteId) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        await service.CreateAsync(new AlbumTagsCreateDto { AlbumId = albumId, TagId = first });
        await service.CreateAsync(new AlbumTagsCreateDto { AlbumId = albumId, TagId = second });
        var secondKey = new AlbumTagsKey { AlbumId = albumId, TagId = second };

        Assert.Equal(second, (await service.GetAsync(secondKey)).TagId);
        Assert.Equal(2, (await service.GetListAsync(AllRows)).TotalCount);
        // An update that keeps the same pair only sets SiteId, which is read back through the
        // unchanged key.
        await service.UpdateAsync(secondKey, new AlbumTagsUpdateDto { AlbumId = albumId, TagId = second, SiteId = siteId });
        Assert.Equal(siteId, (await service.GetAsync(secondKey)).SiteId);

        // Deleting first's pair keeps the album's second tag row.
        await service.DeleteAsync(new AlbumTagsKey { AlbumId = albumId, TagId = first });
        Assert.Equal(second, Assert.Single((await service.GetListAsync(AllRows)).Items).TagId);
    }

    [Fact]
    public async Task Get_or_update_of_a_key_without_a_row_is_not_found()
    {
        // Both permission sets are combined so that one user can call both the album and the tag
        // services.
        SignIn([.. WithChildren("Course.Albums"), .. WithChildren("Course.AlbumTags")]);
        var albums = Get<IAlbumsAppService>();
        var tags = Get<IAlbumTagsAppService>();
        var albumId = Guid.NewGuid();
        // This one real tag row for albumId means the second lookup misses on TagId alone, so both
        // key parts must match.
        await tags.CreateAsync(new AlbumTagsCreateDto { AlbumId = albumId, TagId = Guid.NewGuid() });

        await Assert.ThrowsAsync<KeyNotFoundException>(() => albums.GetAsync(Guid.NewGuid()));
        await Assert.ThrowsAsync<KeyNotFoundException>(() => tags.GetAsync(new AlbumTagsKey { AlbumId = albumId, TagId = Guid.NewGuid() }));
        // An update of an unknown key throws instead of creating a row.
        await Assert.ThrowsAsync<KeyNotFoundException>(() => tags.UpdateAsync(new AlbumTagsKey { AlbumId = Guid.NewGuid() }, new AlbumTagsUpdateDto()));
    }

    [Fact]
    public async Task GetListAsync_sorts_by_Sorting_or_else_by_Id_and_pages_after_counting()
    {
        SignIn(WithChildren("Course.Albums"));
        var service = Get<IAlbumsAppService>();
        for (var sort = 1; sort <= 5; sort++)
        {
            await service.CreateAsync(new AlbumsCreateDto { Sort = sort });
        }

        // Worked case: Sort desc orders 5, 4, 3, 2, 1, and SkipCount 1 with MaxResultCount 2 gives
        // 4 and 3, while TotalCount still counts all five.
        var page = await service.GetListAsync(new PagedAndSortedResultRequestDto { Sorting = "Sort desc", SkipCount = 1, MaxResultCount = 2 });
        Assert.Equal(5, page.TotalCount);
        Assert.Equal([4, 3], page.Items.Select(a => a.Sort));

        // Without Sorting, rows come back in ascending Id order, so the list equals its own sorted
        // copy.
        var byId = (await service.GetListAsync(AllRows)).Items.Select(a => a.Id).ToList();
        Assert.Equal(byId.Order(), byId);
    }
}
