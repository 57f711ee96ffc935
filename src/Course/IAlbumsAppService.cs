/*
 * Declares standard CRUD contracts for each album type, paged and sorted with
 * PagedAndSortedResultRequestDto. Albums and videos are keyed by Guid. The info, category and tag
 * rows use the Key classes, whose fields match each row's AlbumId and second id.
 */
using System;
using QuaviNia.XTime.Course.Course.App.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace QuaviNia.XTime.Course.Course
{
    public interface IAlbumsAppService : ICrudAppService<AlbumsDto, Guid, PagedAndSortedResultRequestDto, AlbumsCreateDto, AlbumsUpdateDto>
    {
    }

    public interface IAlbumVideosAppService : ICrudAppService<AlbumVideosDto, Guid, PagedAndSortedResultRequestDto, AlbumVideosCreateDto, AlbumVideosUpdateDto>
    {
    }

    public interface IAlbumInfosAppService : ICrudAppService<AlbumInfosDto, AlbumInfosKey, PagedAndSortedResultRequestDto, AlbumInfosCreateDto, AlbumInfosUpdateDto>
    {
    }

    public interface IAlbumCategoriesAppService : ICrudAppService<AlbumCategoriesDto, AlbumCategoriesKey, PagedAndSortedResultRequestDto, AlbumCategoriesCreateDto, AlbumCategoriesUpdateDto>
    {
    }

    public interface IAlbumTagsAppService : ICrudAppService<AlbumTagsDto, AlbumTagsKey, PagedAndSortedResultRequestDto, AlbumTagsCreateDto, AlbumTagsUpdateDto>
    {
    }
}
