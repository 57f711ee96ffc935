/*
 * Shapes the album and video data that the admin services take in and hand back. Input types nest
 * by inheritance: an update type holds the editable fields, its create type adds the parent id,
 * and the response and page types add Id and more. A field added to an update type therefore shows
 * up in every type derived from it. Album input carries Content and category and tag ids that have
 * no column on Albums; they go to AlbumInfos, AlbumCategories and AlbumTags rows instead.
 */
using System;
using System.Collections.Generic;

namespace QuaviNia.XTime.Course.Course.Admin.Dtos
{
    /// <summary>
    /// This type has no ChannelId, so an album's channel cannot be changed through an update.
    /// </summary>
    public class AlbumsUpdateDto
    {
        public string Title { get; set; }
        public string SEOTitle { get; set; }
        public string SEOKeyword { get; set; }
        public string SEODescription { get; set; }
        public string Code { get; set; }
        public string Synopsis { get; set; }
        public string AuthorName { get; set; }
        public string Thumb { get; set; }
        public int TotalCount { get; set; }
        public int VirtualViewCount { get; set; }
        public int VirtualFavoriteCount { get; set; }
        public int VirtualShareCount { get; set; }
        public string ShareICO { get; set; }
        public bool IsTop { get; set; }
        public bool IsHot { get; set; }
        public int Status { get; set; }
        public int Sort { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// The list starts empty rather than null. Callers can then add ids with collection
        /// initializers, and an album with no categories yields zero link rows in
        /// AlbumCategoriesManager.CreateAsync.
        /// </summary>
        public List<Guid> CategoryList { get; set; } = new List<Guid>();
        public List<Guid> TagList { get; set; } = new List<Guid>();
    }

    public class AlbumsCreateDto : AlbumsUpdateDto
    {
        public Guid ChannelId { get; set; }
    }

    /// <summary>
    /// Echoes every create field back, with the Guid id lists, and adds the Id, SiteId and
    /// CreationTime the album gets when it is stored.
    /// </summary>
    public class AlbumsCreateResponseDto : AlbumsCreateDto
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public DateTime CreationTime { get; set; }
    }

    public class AlbumsUpdateResponseDto : AlbumsCreateResponseDto
    {
    }

    /// <summary>
    /// A page row keeps the id-only CategoryList and TagList and adds the channel's Title as
    /// ChannelTitle.
    /// </summary>
    public class AlbumsPageDto : AlbumsCreateResponseDto
    {
        public string ChannelTitle { get; set; }
    }

    public class AlbumsPageRequestDto
    {
        /// <summary>Counts from 1.</summary>
        public int NowPage { get; set; } = 1;
        /// <summary>
        /// A request that sets neither property asks for page 1 of 10 rows.
        /// </summary>
        public int PageSize { get; set; } = 10;
        public string Sorting { get; set; }
    }

    /// <summary>
    /// The read shape for one album. Category and tag links come as id-and-name objects instead of
    /// bare Guids, and ChannelId and SiteId are declared here directly rather than inherited.
    /// </summary>
    public class AlbumsDto
    {
        public Guid Id { get; set; }
        public Guid ChannelId { get; set; }
        public Guid SiteId { get; set; }
        public string Title { get; set; }
        public string SEOTitle { get; set; }
        public string SEOKeyword { get; set; }
        public string SEODescription { get; set; }
        public string Code { get; set; }
        public string Synopsis { get; set; }
        public string AuthorName { get; set; }
        public string Thumb { get; set; }
        public int TotalCount { get; set; }
        public int VirtualViewCount { get; set; }
        public int VirtualFavoriteCount { get; set; }
        public int VirtualShareCount { get; set; }
        public string ShareICO { get; set; }
        public bool IsTop { get; set; }
        public bool IsHot { get; set; }
        public int Status { get; set; }
        public int Sort { get; set; }
        public DateTime CreationTime { get; set; }
        public string Content { get; set; }
        public List<AlbumsDtoCategories> CategoryList { get; set; } = new List<AlbumsDtoCategories>();
        public List<AlbumsDtoTags> TagList { get; set; } = new List<AlbumsDtoTags>();
    }

    public class AlbumsDtoCategories
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
    }

    public class AlbumsDtoTags
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Has no Content or link lists, because every video field maps onto AlbumVideos itself.
    /// </summary>
    public class AlbumVideosUpdateDto
    {
        public string Title { get; set; }
        public string SEOTitle { get; set; }
        public string SEOKeyword { get; set; }
        public string SEODescription { get; set; }
        public string Code { get; set; }
        public string Synopsis { get; set; }
        public string AuthorName { get; set; }
        public string VideoUrl { get; set; }
        public string Thumb { get; set; }
        public int VirtualViewCount { get; set; }
        public int VirtualFavoriteCount { get; set; }
        public int VirtualShareCount { get; set; }
        public bool IsHot { get; set; }
        public int Status { get; set; }
        public int Sort { get; set; }
    }

    public class AlbumVideosCreateDto : AlbumVideosUpdateDto
    {
        public Guid AlbumId { get; set; }
    }

    /// <summary>
    /// The create, update and page result types add nothing to this one, so all video results share
    /// its fields.
    /// </summary>
    public class AlbumVideosDto : AlbumVideosCreateDto
    {
        public Guid Id { get; set; }
    }

    public class AlbumVideosCreateResponseDto : AlbumVideosDto
    {
    }

    public class AlbumVideosUpdateResponseDto : AlbumVideosDto
    {
    }

    public class AlbumVideosPageDto : AlbumVideosDto
    {
    }

    public class AlbumVideosDeleteResponseDto
    {
        public bool Result { get; set; }
    }

    /// <summary>
    /// Inherits NowPage, PageSize and Sorting from the album page request and adds the video
    /// filters.
    /// </summary>
    public class AlbumVideosPageRequestDto : AlbumsPageRequestDto
    {
        public Guid AlbumId { get; set; }
        /// <summary>
        /// Nullable, unlike the video's own Status, so a request can carry no status value at all.
        /// </summary>
        public int? Status { get; set; }
        public string Keyword { get; set; }

        /// <summary>
        /// Turns the 1-based page into a row offset: NowPage 3 with PageSize 10 gives (3 - 1) * 10
        /// = 20. Nothing clamps the inputs, so NowPage 0 gives -10.
        /// </summary>
        public int GetSkipCount()
        {
            return (NowPage - 1) * PageSize;
        }
    }
}

namespace QuaviNia.XTime.Admin.Course.Dtos
{
    /// <summary>
    /// This type sits in a namespace apart from the other admin DTOs, so callers need both usings,
    /// as IAlbumsAdminAppService has.
    /// </summary>
    public class AlbumsDeleteResponseDto
    {
        public bool Result { get; set; }
    }
}
