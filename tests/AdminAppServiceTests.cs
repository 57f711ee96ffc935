/*
 * Exercises the admin album and album-video services through the proxied application that
 * CourseTestBase builds fresh for each test. The constructor signs in with Course.Admin.Albums and
 * its Create, Update and Delete children. It then puts one channel, two categories and two tags
 * straight into their repositories, bypassing the services. Albums are added through
 * InsertAlbumAsync, which links them to these seeded rows. The asserts read outcomes from each
 * response's Status and Data, expecting failures such as missing rows to come back as a status
 * rather than as an exception.
 */
using QuaviNia.XTime.Course.Course;
using QuaviNia.XTime.Course.Course.Admin.Dtos;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.Site.Common;
using QuaviNia.XTime.Site.Site;

namespace QuaviNia.XTime.Course.Tests;

public class AdminAppServiceTests : CourseTestBase
{
    /// <summary>
    /// Album inserts are expected to copy this random SiteId onto the album and onto its tag links.
    /// </summary>
    private readonly Channels _channel = new() { SiteId = Guid.NewGuid(), Title = "Channel" };
    /// <summary>
    /// Ids stay Guid.Empty until the constructor inserts these rows. The in-memory repository then
    /// gives each row a fresh Guid, which the tests read back through these same arrays.
    /// </summary>
    private readonly Categories[] _categories = [new() { Title = "Category 1" }, new() { Title = "Category 2" }];
    private readonly Tags[] _tags = [new() { Name = "Tag 1" }, new() { Name = "Tag 2" }];

    public AdminAppServiceTests()
    {
        SignIn(WithChildren("Course.Admin.Albums"));
        // Wait is used because a constructor cannot await, and these direct repository calls pass
        // no permission check.
        Get<IChannelsRepository>().InsertAsync(_channel).Wait();
        Array.ForEach(_categories, c => Get<ICategoriesRepository>().InsertAsync(c).Wait());
        Array.ForEach(_tags, t => Get<ITagsRepository>().InsertAsync(t).Wait());
    }

    /// <summary>
    /// Links the album to categoryId, or to Category 1 when none is given, plus Category 2, and to
    /// Tag 1. It fails the test unless the status is Success. An unknown categoryId is expected to
    /// be dropped, leaving only Category 2.
    /// </summary>
    private async Task<Guid> InsertAlbumAsync(string title, Guid? categoryId = null)
    {
        var response = await Get<IAlbumsAdminAppService>().InsertAsync(new AlbumsCreateDto
        {
            ChannelId = _channel.Id, Title = title, Content = title + " content",
            CategoryList = { categoryId ?? _categories[0].Id, _categories[1].Id }, TagList = { _tags[0].Id }
        });
        Assert.Equal(ResponseStatus.Success, response.Status);
        return response.Data.Id;
    }

    [Fact]
    public async Task Albums_insert_get_update_page_delete()
    {
        var service = Get<IAlbumsAdminAppService>();
        // Other is inserted first so the delete of First can be shown to leave another album's
        // content and links in place.
        var other = await InsertAlbumAsync("Other");
        var id = await InsertAlbumAsync("First");

        var album = (await service.GetAsync(id)).Data;
        Assert.Equal(("First", _channel.SiteId, "First content"), (album.Title, album.SiteId, album.Content));
        // Order makes the check independent of the order in which linked categories come back.
        Assert.Equal(["Category 1", "Category 2"], album.CategoryList.Select(c => c.Title).Order());
        Assert.Equal("Tag 1", Assert.Single(album.TagList).Name);
        Assert.NotEqual(default, album.CreationTime);

        // The update lists replace the old links, so afterwards the album has only Category 2 and
        // only Tag 2.
        var updated = await service.UpdateAsync(id, new AlbumsUpdateDto
        {
            Title = "Second", Content = "new content", CategoryList = { _categories[1].Id }, TagList = { _tags[1].Id }
        });
        Assert.Equal(ResponseStatus.Success, updated.Status);
        album = (await service.GetAsync(id)).Data;
        Assert.Equal(("Second", "new content"), (album.Title, album.Content));
        Assert.Equal(_categories[1].Id, Assert.Single(album.CategoryList).Id);
        Assert.Equal("Tag 2", Assert.Single(album.TagList).Name);
        // Tag links are read straight from their repository to check that each carries the
        // channel's SiteId.
        var tagLinks = await Get<IAlbumTagsRepository>().GetListAsync(x => x.AlbumId == id);
        Assert.Equal(_channel.SiteId, Assert.Single(tagLinks).SiteId);

        // A default request counts both albums, and the row for First carries the channel title
        // and the new category and tag ids.
        var page = await service.GetPageAsync(new AlbumsPageRequestDto());
        Assert.Equal(2, page.Data.TotalCount);
        var row = page.Data.Items.Single(r => r.Id == id);
        Assert.Equal(("Channel", _categories[1].Id, _tags[1].Id), (row.ChannelTitle, Assert.Single(row.CategoryList), Assert.Single(row.TagList)));

        // After the delete, the album reads as NotFoundData and its info row, tag links and
        // category links are gone. Other keeps its two categories, one tag and content.
        Assert.True((await service.DeleteAsync(id)).Data.Result);
        Assert.Equal(ResponseStatus.NotFoundData, (await service.GetAsync(id)).Status);
        Assert.Empty(await Get<IAlbumInfosRepository>().GetListAsync(x => x.AlbumId == id));
        Assert.Empty(await Get<IAlbumTagsRepository>().GetListAsync(x => x.AlbumId == id));
        Assert.Empty(await Get<IAlbumCategoriesRepository>().GetListAsync(x => x.AlbumId == id));
        var kept = (await service.GetAsync(other)).Data;
        Assert.Equal((2, 1, "Other content"), (kept.CategoryList.Count, kept.TagList.Count, kept.Content));
    }

    [Fact]
    public async Task Albums_missing_channel_album_or_category()
    {
        var service = Get<IAlbumsAdminAppService>();
        // A random ChannelId matches no channel, so the insert must fail and give a message.
        var missingChannel = await service.InsertAsync(new AlbumsCreateDto { ChannelId = Guid.NewGuid() });
        Assert.NotEqual(ResponseStatus.Success, missingChannel.Status);
        Assert.NotNull(missingChannel.Message);

        var missingAlbum = await service.UpdateAsync(Guid.NewGuid(), new AlbumsUpdateDto());
        Assert.NotEqual(ResponseStatus.Success, missingAlbum.Status);
        Assert.NotNull(missingAlbum.Message);

        var id = await InsertAlbumAsync("Album", categoryId: Guid.NewGuid());
        Assert.Equal("Category 2", Assert.Single((await service.GetAsync(id)).Data.CategoryList).Title);

        // A failing link step undoes the whole insert or update.
        var halfInserted = await service.InsertAsync(new AlbumsCreateDto { ChannelId = _channel.Id, Title = "Half", TagList = null });
        // The repository reads that follow expect nothing of Half to remain: still one album, the
        // earlier one, and one info row.
        Assert.NotEqual(ResponseStatus.Success, halfInserted.Status);
        Assert.Equal(id, Assert.Single(await Get<IAlbumsRepository>().GetListAsync(x => true)).Id);
        Assert.Single(await Get<IAlbumInfosRepository>().GetListAsync(x => true));
        // A failed update must leave the title, the content, one category and one tag as they were
        // inserted.
        var halfUpdated = await service.UpdateAsync(id, new AlbumsUpdateDto { Title = "Half", Content = "Half", TagList = null });
        Assert.NotEqual(ResponseStatus.Success, halfUpdated.Status);
        var album = (await service.GetAsync(id)).Data;
        Assert.Equal(("Album", "Album content", 1, 1), (album.Title, album.Content, album.CategoryList.Count, album.TagList.Count));
    }

    [Fact]
    public async Task Albums_page_counts_albums_with_a_channel_then_pages()
    {
        var ids = new List<Guid>();
        for (var i = 1; i <= 5; i++)
        {
            ids.Add(await InsertAlbumAsync("Album " + i));
        }
        // This album's random ChannelId matches no channel, so it is left out of both the count
        // and the pages, and TotalCount stays 5.
        await Get<IAlbumsRepository>().InsertAsync(new Albums { ChannelId = Guid.NewGuid() });

        var service = Get<IAlbumsAdminAppService>();
        // NowPage counts from 1: page 2 of size 2 skips two rows, so in the default Id order it
        // holds the third and fourth ids in ascending order.
        var page = await service.GetPageAsync(new AlbumsPageRequestDto { NowPage = 2, PageSize = 2 });
        Assert.Equal(5, page.Data.TotalCount);
        Assert.Equal(ids.Order().ToList()[2..4], page.Data.Items.Select(r => r.Id));
        // Title desc orders Album 5, 4, 3, 2 and 1, so page 2 is Album 3 then Album 2, which are
        // ids[2] and ids[1].
        var sorted = await service.GetPageAsync(new AlbumsPageRequestDto { NowPage = 2, PageSize = 2, Sorting = "Title desc" });
        Assert.Equal([ids[2], ids[1]], sorted.Data.Items.Select(r => r.Id));
    }

    [Fact]
    public async Task AlbumVideos_insert_get_update_page_delete()
    {
        var service = Get<IAlbumVideosAdminAppService>();
        // This album id matches no album, and the video service is expected to accept it anyway.
        var albumId = Guid.NewGuid();
        var inserted = await service.InsertAsync(new AlbumVideosCreateDto { AlbumId = albumId, Title = "Intro", Status = 1 });
        var id = inserted.Data.Id;

        Assert.Equal(("Intro", albumId), ((await service.GetAsync(id)).Data.Title, (await service.GetAsync(id)).Data.AlbumId));
        Assert.Equal(ResponseStatus.Success, (await service.UpdateAsync(id, new AlbumVideosUpdateDto { Title = "Outro", Status = 2 })).Status);
        Assert.Equal("Outro", (await service.GetAsync(id)).Data.Title);

        var page = await service.GetPageAsync(new AlbumVideosPageRequestDto { AlbumId = albumId });
        Assert.Equal(id, Assert.Single(page.Data.Items).Id);

        Assert.True((await service.DeleteAsync(id)).Data.Result);
        // Unlike a deleted album, which reads as NotFoundData, a deleted video reads as
        // DataDoesNotExist.
        Assert.Equal(ResponseStatus.DataDoesNotExist, (await service.GetAsync(id)).Status);
    }

    [Fact]
    public async Task AlbumVideos_page_filters_by_album_status_and_keyword_and_pages_after_counting()
    {
        var service = Get<IAlbumVideosAdminAppService>();
        var albumId = Guid.NewGuid();
        var ids = new List<Guid>();
        foreach (var (title, status) in new[] { ("Lesson 1", 1), ("Lesson 2", 1), ("Quiz", 1), ("Lesson 3", 1), ("Lesson 4", 2) })
        {
            ids.Add((await service.InsertAsync(new AlbumVideosCreateDto { AlbumId = albumId, Title = title, Status = status })).Data.Id);
        }
        // A Lesson 5 in another album checks the AlbumId filter.
        await service.InsertAsync(new AlbumVideosCreateDto { AlbumId = Guid.NewGuid(), Title = "Lesson 5", Status = 1 });

        // Worked case: album, status 1 and keyword esso leave Lesson 1, 2 and 3, since Quiz fails
        // the keyword and Lesson 4 the status, so TotalCount is 3. Title desc gives Lesson 3, 2,
        // 1, and page 2 of size 2 holds only Lesson 1, which is ids[0].
        var page = await service.GetPageAsync(new AlbumVideosPageRequestDto { AlbumId = albumId, Status = 1, Keyword = "esso", NowPage = 2, PageSize = 2, Sorting = "Title desc" });
        Assert.Equal(3, page.Data.TotalCount);
        Assert.Equal(ids[0], Assert.Single(page.Data.Items).Id);

        // An empty keyword and no Status keep all five videos of the album. With no NowPage and no
        // Sorting, the first three ids in ascending order are expected.
        var all = await service.GetPageAsync(new AlbumVideosPageRequestDto { AlbumId = albumId, Keyword = "", PageSize = 3 });
        Assert.Equal(5, all.Data.TotalCount);
        Assert.Equal(ids.Order().Take(3), all.Data.Items.Select(v => v.Id));
    }
}
