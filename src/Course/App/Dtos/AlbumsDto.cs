/*
 * Flat DTOs for the plain CRUD album services, with one create shape for each stored type. Each
 * update type is its create type with nothing added, and each read type adds at most Id and
 * CreationTime. Create, update and read therefore carry the same editable fields. Unlike the admin
 * DTOs, an album here takes SiteId straight from the caller and has no Content, category or tag
 * lists; those rows get DTOs of their own.
 */
using System;

namespace QuaviNia.XTime.Course.Course.App.Dtos
{
    public class AlbumsCreateDto
    {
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
    }

    /// <summary>
    /// Inherits ChannelId and SiteId along with the rest, so an update shape here includes both
    /// ids.
    /// </summary>
    public class AlbumsUpdateDto : AlbumsCreateDto
    {
    }

    public class AlbumsDto : AlbumsCreateDto
    {
        public Guid Id { get; set; }
        public DateTime CreationTime { get; set; }
    }

    public class AlbumVideosCreateDto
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

    public class AlbumVideosUpdateDto : AlbumVideosCreateDto
    {
    }

    public class AlbumVideosDto : AlbumVideosCreateDto
    {
        public Guid Id { get; set; }
    }

    public class AlbumInfosCreateDto
    {
        public Guid AlbumId { get; set; }
        public string Content { get; set; }
    }

    public class AlbumInfosUpdateDto : AlbumInfosCreateDto
    {
    }

    /// <summary>
    /// Adds no key field; the row is identified by AlbumInfosKey, which IAlbumInfosAppService takes
    /// as its key type.
    /// </summary>
    public class AlbumInfosDto : AlbumInfosCreateDto
    {
    }

    public class AlbumCategoriesCreateDto
    {
        public Guid AlbumId { get; set; }
        public Guid CategoryId { get; set; }
    }

    public class AlbumCategoriesUpdateDto : AlbumCategoriesCreateDto
    {
    }

    public class AlbumCategoriesDto : AlbumCategoriesCreateDto
    {
    }

    /// <summary>
    /// Carries SiteId, as the AlbumTags row does, while the category link DTO has only the two ids.
    /// </summary>
    public class AlbumTagsCreateDto
    {
        public Guid AlbumId { get; set; }
        public Guid TagId { get; set; }
        public Guid SiteId { get; set; }
    }

    public class AlbumTagsUpdateDto : AlbumTagsCreateDto
    {
    }

    public class AlbumTagsDto : AlbumTagsCreateDto
    {
    }
}
