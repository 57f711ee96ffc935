/*
 * Builds and edits albums and album videos. Create inserts a row holding only its parent link,
 * then hands the new row's Id to UpdateAsync, which loads it and sets every editable field from
 * the arguments. The field list therefore lives in one place. An update replaces all those fields
 * at once, so a caller changing one field must pass the current values of the rest. Neither
 * manager touches content, categories or tags; the AlbumInfos, AlbumCategories and AlbumTags
 * managers handle those.
 */
using System;
using System.Threading.Tasks;
using QuaviNia.XTime.Course.Course;
using QuaviNia.XTime.Site.Site;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Course.Manager
{
    public class AlbumsManager : ITransientDependency
    {
        private readonly IAlbumsRepository _albumsRepository;
        private readonly IChannelsRepository _channelsRepository;

        public AlbumsManager(IAlbumsRepository albumsRepository, IChannelsRepository channelsRepository)
        {
            _albumsRepository = albumsRepository;
            _channelsRepository = channelsRepository;
        }

        /// <summary>
        /// The album takes its SiteId from its channel, so a missing channel fails the create.
        /// </summary>
        public async Task<Albums> CreateAsync(Guid channelId, string title, string seoTitle, string seoKeyword, string seoDescription, string code, string synopsis, string authorName, string thumb, int totalCount, int virtualViewCount, int virtualFavoriteCount, int virtualShareCount, string shareICO, bool isTop, bool isHot, int status, int sort)
        {
            // The channel lookup comes first, so if it fails no album row is inserted.
            var channel = await _channelsRepository.GetAsync(channelId);
            // ChannelId and SiteId are set only here, because UpdateAsync has no parameters for
            // them.
            var albums = await _albumsRepository.InsertAsync(new Albums { ChannelId = channelId, SiteId = channel.SiteId });
            // Reads the new row back by the Id the insert returned and fills in the rest. A field
            // added to Albums needs a parameter in both method signatures and a forwarded argument
            // here.
            return await UpdateAsync(albums.Id, title, seoTitle, seoKeyword, seoDescription, code, synopsis, authorName, thumb, totalCount, virtualViewCount, virtualFavoriteCount, virtualShareCount, shareICO, isTop, isHot, status, sort);
        }

        /// <summary>
        /// Overwrites each field with its argument, nulls included, so there is no partial update.
        /// </summary>
        public async Task<Albums> UpdateAsync(Guid id, string title, string seoTitle, string seoKeyword, string seoDescription, string code, string synopsis, string authorName, string thumb, int totalCount, int virtualViewCount, int virtualFavoriteCount, int virtualShareCount, string shareICO, bool isTop, bool isHot, int status, int sort)
        {
            var albums = await _albumsRepository.GetAsync(id);
            albums.Title = title;
            albums.SEOTitle = seoTitle;
            albums.SEOKeyword = seoKeyword;
            albums.SEODescription = seoDescription;
            albums.Code = code;
            albums.Synopsis = synopsis;
            albums.AuthorName = authorName;
            albums.Thumb = thumb;
            albums.TotalCount = totalCount;
            albums.VirtualViewCount = virtualViewCount;
            albums.VirtualFavoriteCount = virtualFavoriteCount;
            albums.VirtualShareCount = virtualShareCount;
            albums.ShareICO = shareICO;
            albums.IsTop = isTop;
            albums.IsHot = isHot;
            albums.Status = status;
            albums.Sort = sort;
            // Returns the loaded object after setting its fields; no repository update call
            // follows.
            return albums;
        }
    }

    public class AlbumVideosManager : ITransientDependency
    {
        private readonly IAlbumVideosRepository _albumVideosRepository;

        public AlbumVideosManager(IAlbumVideosRepository albumVideosRepository)
        {
            _albumVideosRepository = albumVideosRepository;
        }

        /// <summary>
        /// Stores AlbumId as given; this manager holds no album repository, so nothing here looks
        /// the album up.
        /// </summary>
        public async Task<AlbumVideos> CreateAsync(Guid albumId, string title, string seoTitle, string seoKeyword, string seoDescription, string code, string synopsis, string authorName, string videoUrl, string thumb, int virtualViewCount, int virtualFavoriteCount, int virtualShareCount, bool isHot, int status, int sort)
        {
            var albumVideos = await _albumVideosRepository.InsertAsync(new AlbumVideos { AlbumId = albumId });
            // Follows the same two steps as for albums: insert the bare row, then fill it in
            // through UpdateAsync.
            return await UpdateAsync(albumVideos.Id, title, seoTitle, seoKeyword, seoDescription, code, synopsis, authorName, videoUrl, thumb, virtualViewCount, virtualFavoriteCount, virtualShareCount, isHot, status, sort);
        }

        /// <summary>
        /// Sets VideoUrl along with the other fields; AlbumId keeps the value it was created with.
        /// </summary>
        public async Task<AlbumVideos> UpdateAsync(Guid id, string title, string seoTitle, string seoKeyword, string seoDescription, string code, string synopsis, string authorName, string videoUrl, string thumb, int virtualViewCount, int virtualFavoriteCount, int virtualShareCount, bool isHot, int status, int sort)
        {
            var albumVideos = await _albumVideosRepository.GetAsync(id);
            albumVideos.Title = title;
            albumVideos.SEOTitle = seoTitle;
            albumVideos.SEOKeyword = seoKeyword;
            albumVideos.SEODescription = seoDescription;
            albumVideos.Code = code;
            albumVideos.Synopsis = synopsis;
            albumVideos.AuthorName = authorName;
            albumVideos.VideoUrl = videoUrl;
            albumVideos.Thumb = thumb;
            albumVideos.VirtualViewCount = virtualViewCount;
            albumVideos.VirtualFavoriteCount = virtualFavoriteCount;
            albumVideos.VirtualShareCount = virtualShareCount;
            albumVideos.IsHot = isHot;
            albumVideos.Status = status;
            albumVideos.Sort = sort;
            return albumVideos;
        }
    }
}
