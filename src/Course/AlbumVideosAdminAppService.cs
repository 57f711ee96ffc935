/*
 * Exposes admin operations over the videos of an album: fetch one, create, update, delete, and
 * list a filtered page. Each method runs its work in a try block and returns a ResponseData
 * envelope. Status is set to Success and Data is filled only when every step completes. Any
 * exception is caught and only its message is copied into Message, so callers must check Status
 * rather than expect an exception. Creation and update go through AlbumVideosManager, while reads
 * and deletes use the repository directly. Every method needs the class-level policy, and create,
 * update and delete each add their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.Site;
using QuaviNia.XTime.Course.Course.Admin.Dtos;
using QuaviNia.XTime.Course.Manager;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.Application.Dtos;
using System.Linq.Expressions;
using Volo.Abp.Application.Services;
using Volo.Abp.Uow;
using QuaviNia.XTime.Course.Course.Manager;
using Volo.Abp.ObjectMapping;

namespace QuaviNia.XTime.Course.Course
{
    /// <summary>
    /// ASP.NET Core combines this policy with any method-level one, so create, update and delete
    /// calls must satisfy both.
    /// </summary>
    [Authorize("Course.Admin.Albums")]
    public class AlbumVideosAdminAppService : ApplicationService, IAlbumVideosAdminAppService
    {
        private readonly IChannelsRepository _channelsRepository;
        private readonly IAlbumVideosRepository _albumVideosRepository;
        private readonly AlbumVideosManager _courseAlbumVideosManager;
        private readonly IAlbumCategoriesRepository _courseAlbumCategoriesRepository;
        private readonly IAlbumTagsRepository _courseAlbumTagsRepository;
        private readonly AlbumInfosManager _albumInfosManager;
        private readonly AlbumCategoriesManager _courseAlbumCategoriesManager;
        private readonly AlbumTagsManager _courseAlbumTagsManager;
        private readonly IAlbumInfosRepository _albumInfosRepository;

        public AlbumVideosAdminAppService(IChannelsRepository channelsRepository
            , IAlbumVideosRepository courseAlbumVideosRepository
            , AlbumVideosManager courseAlbumVideosManager
            , IAlbumCategoriesRepository courseAlbumCategoriesRepository
            , IAlbumTagsRepository courseAlbumTagsRepository
            , AlbumInfosManager courseAlbumInfosManager
            , AlbumCategoriesManager courseAlbumCategoriesManager
            , AlbumTagsManager courseAlbumTagsManager
            , IAlbumInfosRepository courseAlbumInfosRepository
            )
        {
            _channelsRepository = channelsRepository;
            _albumVideosRepository = courseAlbumVideosRepository;
            _courseAlbumVideosManager = courseAlbumVideosManager;
            _courseAlbumCategoriesRepository = courseAlbumCategoriesRepository;
            _courseAlbumTagsRepository = courseAlbumTagsRepository;
            _albumInfosManager = courseAlbumInfosManager;
            _courseAlbumCategoriesManager = courseAlbumCategoriesManager;
            _courseAlbumTagsManager = courseAlbumTagsManager;
            _albumInfosRepository = courseAlbumInfosRepository;
        }

        public async virtual Task<ResponseData<AlbumVideosDto>> GetAsync(Guid id)
        {
            var response = new ResponseData<AlbumVideosDto>();

            try
            {
                // A missing id yields null from FirstOrDefault rather than an exception. It is
                // reported as DataDoesNotExist, with Data left unset.
                var model = (await _albumVideosRepository.GetListAsync(x => x.Id == id)).FirstOrDefault();
                if (model == null)
                {
                    response.Status = XTime.Enum.ResponseStatus.DataDoesNotExist;
                    return response;
                }

                response.Data = ObjectMapper.Map<AlbumVideos, AlbumVideosDto>(model);
                response.Status = XTime.Enum.ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                // Status is not assigned on failure, so it keeps whatever value a new ResponseData
                // starts with. The same holds in every catch below.
                response.Message = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// The UnitOfWork attribute runs the method inside one ABP unit of work, so the manager's
        /// writes are saved together when it ends.
        /// </summary>
        [Authorize("Course.Admin.Albums.Create")]
        [UnitOfWork]
        public async virtual Task<ResponseData<AlbumVideosCreateResponseDto>> InsertAsync(AlbumVideosCreateDto input)
        {
            var response = new ResponseData<AlbumVideosCreateResponseDto>();

            try
            {
                // Arguments are passed by position, so their order must match the manager's
                // CreateAsync signature. AlbumId ties the new video to its album.
                var courseAlbumVideos = await _courseAlbumVideosManager.CreateAsync(input.AlbumId,input.Title, input.SEOTitle, input.SEOKeyword, input.SEODescription, input.Code,input.Synopsis, input.AuthorName, input.VideoUrl, input.Thumb, input.VirtualViewCount, input.VirtualFavoriteCount, input.VirtualShareCount, input.IsHot, input.Status, input.Sort);

                response.Data = ObjectMapper.Map<AlbumVideos, AlbumVideosCreateResponseDto>(courseAlbumVideos);
                response.Status = XTime.Enum.ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                response.Message = ex.Message;
            }

            return response;
        }

        [Authorize("Course.Admin.Albums.Update")]
        public async virtual Task<ResponseData<AlbumVideosUpdateResponseDto>> UpdateAsync(Guid id, AlbumVideosUpdateDto input)
        {
            var response = new ResponseData<AlbumVideosUpdateResponseDto>();

            try
            {
                // Unlike InsertAsync, no AlbumId is passed, so an update cannot move a video to
                // another album. The id alone picks the row to change.
                var courseAlbumVideos = await _courseAlbumVideosManager.UpdateAsync(id,input.Title, input.SEOTitle, input.SEOKeyword, input.SEODescription, input.Code,input.Synopsis, input.AuthorName, input.VideoUrl, input.Thumb, input.VirtualViewCount, input.VirtualFavoriteCount, input.VirtualShareCount, input.IsHot, input.Status, input.Sort);

                response.Data = ObjectMapper.Map<AlbumVideos, AlbumVideosUpdateResponseDto>(courseAlbumVideos);
                response.Status = XTime.Enum.ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                response.Message = ex.Message;
            }

            return response;
        }

        [Authorize("Course.Admin.Albums.Delete")]
        public async virtual Task<ResponseData<AlbumVideosDeleteResponseDto>> DeleteAsync(Guid id)
        {
            var response = new ResponseData<AlbumVideosDeleteResponseDto>();

            try
            {
                await _albumVideosRepository.DeleteAsync(id);

                // Result is reported true whenever the repository call returns without throwing.
                response.Data = new AlbumVideosDeleteResponseDto
                {
                    Result = true
                };
                response.Status = XTime.Enum.ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                response.Message = ex.Message;
            }

            return response;
        }

        public async virtual Task<ResponseData<PagedResultDto<AlbumVideosPageDto>>> GetPageAsync(AlbumVideosPageRequestDto input)
        {
            var response = new ResponseData<PagedResultDto<AlbumVideosPageDto>>();

            PagedAndSortedResultRequestDto pagedAndSortedResultRequestDto = new PagedAndSortedResultRequestDto();

            try
            {
                // PageSize becomes the page length, and the number of rows to skip comes from the
                // request's own GetSkipCount.
                pagedAndSortedResultRequestDto.MaxResultCount = input.PageSize;
                pagedAndSortedResultRequestDto.SkipCount = input.GetSkipCount();

                var queryable = await _albumVideosRepository.GetQueryableAsync();

                // Only videos of the requested album are listed, and this filter is applied on
                // every call.
                queryable = queryable.Where(courseAlbumVideos => courseAlbumVideos.AlbumId == input.AlbumId);

                // Each WhereIf adds its filter only when its condition holds. A null Status or an
                // empty Keyword leaves that field unfiltered, and Keyword matches any title
                // containing it.
                queryable = queryable.WhereIf(input.Status.HasValue, x => x.Status == input.Status)
                .WhereIf(!string.IsNullOrEmpty(input.Keyword), x => x.Title.Contains(input.Keyword));
              
                // The total is counted after filtering but before paging, so it reports all
                // matching rows. For example, 37 matches with PageSize 10 give a count of 37 and
                // at most 10 items in Data.
                var count = queryable.Count();

                // Rows are ordered by Sorting, or by Id when none is given, before paging.
                var pagedAlbumVideos = queryable.OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? "Id" : input.Sorting).PageBy(pagedAndSortedResultRequestDto).ToList();
                var pagedAlbumVideosDto = ObjectMapper.Map<List<AlbumVideos>, List<AlbumVideosPageDto>>(pagedAlbumVideos);

                response.Data = new PagedResultDto<AlbumVideosPageDto>(count, pagedAlbumVideosDto);
                response.Status = XTime.Enum.ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                response.Message = ex.Message;
            }

            return response;
        }
    }
}
