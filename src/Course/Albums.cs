/*
 * Defines the stored shapes behind albums. Albums and AlbumVideos are Guid-keyed entities. An
 * album's body text, category links and tag links live in separate rows keyed by AlbumId, which
 * the managers add, replace and find by predicate. The Key classes hold those rows' key fields,
 * for use as TKey in IAlbumsAppService.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace QuaviNia.XTime.Course.Course
{
    public class Albums : Entity<Guid>
    {
        public Guid ChannelId { get; set; }
        /// <summary>
        /// Copied from the channel when AlbumsManager.CreateAsync creates the album;
        /// AlbumsManager.UpdateAsync never changes it.
        /// </summary>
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
        /// <summary>
        /// Local clock time taken when the object is constructed, so an album gets the time at
        /// which AlbumsManager.CreateAsync builds it.
        /// </summary>
        public DateTime CreationTime { get; set; } = DateTime.Now;
    }

    public class AlbumVideos : Entity<Guid>
    {
        public Guid AlbumId { get; set; }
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

    /// <summary>
    /// AlbumInfosManager.UpdateAsync reads only the first row that matches AlbumId.
    /// </summary>
    public class AlbumInfos
    {
        public Guid AlbumId { get; set; }
        public string Content { get; set; }
    }

    public class AlbumCategories
    {
        public Guid AlbumId { get; set; }
        public Guid CategoryId { get; set; }
    }

    public class AlbumTags
    {
        public Guid AlbumId { get; set; }
        public Guid TagId { get; set; }
        /// <summary>
        /// Tag links store the album's SiteId and category links do not;
        /// AlbumTagsManager.UpdateAsync reads it from the album.
        /// </summary>
        public Guid SiteId { get; set; }
    }

    public class AlbumInfosKey
    {
        public Guid AlbumId { get; set; }
    }

    public class AlbumCategoriesKey
    {
        public Guid AlbumId { get; set; }
        public Guid CategoryId { get; set; }
    }

    public class AlbumTagsKey
    {
        public Guid AlbumId { get; set; }
        public Guid TagId { get; set; }
    }
}
