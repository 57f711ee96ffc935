// The start: does the host's part (creates and initializes the ABP application, signs a user in,
// seeds the Site data) and calls the Course services through their interfaces.
using Microsoft.Extensions.DependencyInjection;
using QuaviNia.XTime.Course;
using QuaviNia.XTime.Course.Course;
using QuaviNia.XTime.Course.Course.Admin.Dtos;
using QuaviNia.XTime.Site.Common;
using QuaviNia.XTime.Site.Site;
using Volo.Abp;
using Volo.Abp.Users;

// Builds the module graph from CourseApplicationModule, and Initialize must run before
// ServiceProvider is used for anything. The script then walks one album from start to end. It
// seeds a channel, two categories and two tags through their repositories, creates an album linked
// to them by id, reads it back and lists the first page. Last, it adds one video and pages the
// album's videos. Every service result is read through its Status, Message and Data.
using var application = AbpApplicationFactory.Create<CourseApplicationModule>();
application.Initialize();
var services = application.ServiceProvider;

// The user is signed in with just these four album permission names before any album service runs;
// CheckPolicyAsync in the application service base reads this same CurrentUser from the container.
services.GetRequiredService<CurrentUser>().SignIn("Course.Admin.Albums", "Course.Admin.Albums.Create", "Course.Admin.Albums.Update", "Course.Admin.Albums.Delete");

// The channel's SiteId is a fresh random Guid. AlbumsManager.CreateAsync reads SiteId from the
// channel it finds by ChannelId, so the channel must be stored before the album is created.
var channel = await services.GetRequiredService<IChannelsRepository>().InsertAsync(new Channels { SiteId = Guid.NewGuid(), Title = "Programming" });
var categories = services.GetRequiredService<ICategoriesRepository>();
var csharp = await categories.InsertAsync(new Categories { Title = "C#" });
var web = await categories.InsertAsync(new Categories { Title = "Web" });
var tags = services.GetRequiredService<ITagsRepository>();
var beginner = await tags.InsertAsync(new Tags { Name = "beginner" });
var video = await tags.InsertAsync(new Tags { Name = "video" });

var albums = services.GetRequiredService<IAlbumsAdminAppService>();
// CategoryList and TagList use collection-initializer syntax, which adds to lists the DTO already
// holds; this works only because AlbumsUpdateDto starts both as empty lists.
var inserted = await albums.InsertAsync(new AlbumsCreateDto
{
    ChannelId = channel.Id,
    Title = "ASP.NET Core from scratch",
    AuthorName = "Ada",
    Content = "Twelve lessons on building web APIs.",
    CategoryList = { csharp.Id, web.Id },
    TagList = { beginner.Id, video.Id }
});
// Message is printed when it is set; when it is null, the new album's Id from Data is printed
// instead.
Console.WriteLine($"Insert album: {inserted.Status} {inserted.Message ?? inserted.Data.Id.ToString()}");

var album = await albums.GetAsync(inserted.Data.Id);
Console.WriteLine($"Get album: {album.Status}");
Console.WriteLine($"  Title: {album.Data.Title}, by {album.Data.AuthorName}, site {album.Data.SiteId}");
Console.WriteLine($"  Categories: {string.Join(", ", album.Data.CategoryList.Select(c => c.Title))}");
Console.WriteLine($"  Tags: {string.Join(", ", album.Data.TagList.Select(t => t.Name))}");
Console.WriteLine($"  Content: {album.Data.Content}");

// NowPage counts from 1, so page 1 with size 10 covers rows one through ten.
var page = await albums.GetPageAsync(new AlbumsPageRequestDto { NowPage = 1, PageSize = 10 });
Console.WriteLine($"Album page: {page.Status}, {page.Data.TotalCount} in all");
foreach (var row in page.Data.Items)
{
    // CategoryList and TagList here are the Guid lists inherited from AlbumsCreateDto, so only
    // their counts are shown; the lists with titles and names exist on the AlbumsDto that GetAsync
    // returns.
    Console.WriteLine($"  {row.Title} | channel {row.ChannelTitle} | {row.CategoryList.Count} categories | {row.TagList.Count} tags | created {row.CreationTime:yyyy-MM-dd HH:mm}");
}

var videos = services.GetRequiredService<IAlbumVideosAdminAppService>();
// AlbumId ties the video to the album just created; AlbumVideosManager stores it as given and does
// not look the album up.
var insertedVideo = await videos.InsertAsync(new AlbumVideosCreateDto
{
    AlbumId = inserted.Data.Id,
    Title = "Lesson 1: Hello, API",
    VideoUrl = "https://videos.example/lesson-1.mp4",
    Status = 1
});
Console.WriteLine($"Insert video: {insertedVideo.Status} {insertedVideo.Message ?? insertedVideo.Data.Id.ToString()}");

// The album's id goes in AlbumId along with the paging values; with NowPage 1 and PageSize 10,
// GetSkipCount gives (1 - 1) * 10 = 0.
var videoPage = await videos.GetPageAsync(new AlbumVideosPageRequestDto { AlbumId = inserted.Data.Id, NowPage = 1, PageSize = 10 });
Console.WriteLine($"Video page: {videoPage.Status}, {videoPage.Data.TotalCount} in all");
foreach (var row in videoPage.Data.Items)
{
    Console.WriteLine($"  {row.Title} | {row.VideoUrl} | status {row.Status}");
}
