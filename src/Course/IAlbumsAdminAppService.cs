/*
 * Lists the admin operations for albums and their videos, each returning its result wrapped in
 * ResponseData, whose Status, Message and Data the example reads. Insert takes a create DTO.
 * Update takes the id separately, with an update DTO that has no parent id.
 */
using System;
using System.Threading.Tasks;
using QuaviNia.XTime.Admin.Course.Dtos;
using QuaviNia.XTime.Course.Course.Admin.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace QuaviNia.XTime.Course.Course
{
    public interface IAlbumsAdminAppService : IApplicationService
    {
        Task<ResponseData<AlbumsDto>> GetAsync(Guid id);
        Task<ResponseData<AlbumsCreateResponseDto>> InsertAsync(AlbumsCreateDto input);
        Task<ResponseData<AlbumsUpdateResponseDto>> UpdateAsync(Guid id, AlbumsUpdateDto input);
        Task<ResponseData<AlbumsDeleteResponseDto>> DeleteAsync(Guid id);
        /// <summary>
        /// Takes the album page request, which has NowPage, PageSize and Sorting but none of the
        /// filter fields the video page request adds.
        /// </summary>
        Task<ResponseData<PagedResultDto<AlbumsPageDto>>> GetPageAsync(AlbumsPageRequestDto input);
    }

    public interface IAlbumVideosAdminAppService : IApplicationService
    {
        Task<ResponseData<AlbumVideosDto>> GetAsync(Guid id);
        Task<ResponseData<AlbumVideosCreateResponseDto>> InsertAsync(AlbumVideosCreateDto input);
        Task<ResponseData<AlbumVideosUpdateResponseDto>> UpdateAsync(Guid id, AlbumVideosUpdateDto input);
        Task<ResponseData<AlbumVideosDeleteResponseDto>> DeleteAsync(Guid id);
        Task<ResponseData<PagedResultDto<AlbumVideosPageDto>>> GetPageAsync(AlbumVideosPageRequestDto input);
    }
}
