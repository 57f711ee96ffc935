/*
 * Admin service for course albums. It reads one album along with its category titles, tag names
 * and info content. It creates and updates an album together with its info record, category links
 * and tag links through domain managers, deletes the album and its dependent rows, and pages
 * albums joined to their channel. The info, category-link and tag-link rows sit in separate
 * repositories keyed by AlbumId, so every operation handles them one by one after the album
 * itself. Results come back wrapped in ResponseData: GetAsync, InsertAsync, UpdateAsync and
 * DeleteAsync catch exceptions and report the message instead of throwing, while GetPageAsync lets
 * exceptions propagate.
 */
using Microsoft.AspNetCore.Authorization;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;
using QuaviNia.XTime.Course.Course;
using Volo.Abp.Application.Services;
using QuaviNia.XTime.Site.Site;
using Volo.Abp.Domain.Repositories;
using QuaviNia.XTime.Course.Course.Manager;
using Volo.Abp.Users;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.Course.Manager;
using QuaviNia.XTime.Site.Common;
using QuaviNia.XTime.Course.Course.Admin.Dtos;
using Volo.Abp.Uow;

namespace QuaviNia.XTime.Course.Course
{
    /// <summary>
    /// This policy applies to every method; create, update and delete must also pass their own
    /// narrower policy.
    /// </summary>
    [Authorize("Course.Admin.Albums")]
    public class AlbumsAdminAppService : ApplicationService, IAlbumsAdminAppService
    {
        /// <summary>
        /// The repositories give queryables for reads and predicate deletes, and the managers do
        /// the create and update work for the album and its related rows.
        /// </summary>
        private readonly IChannelsRepository _channelsRepository;
        private readonly IAlbumsRepository _albumsRepository;
        private readonly AlbumsManager _albumsManager;
        private readonly IAlbumCategoriesRepository _courseAlbumCategoriesRepository;
        private readonly IAlbumTagsRepository _courseAlbumTagsRepository;
        private readonly AlbumInfosManager _courseAlbumInfosManager;
        private readonly AlbumCategoriesManager _courseAlbumCategoriesManager;
        private readonly AlbumTagsManager _courseAlbumTagsManager;

        /// <summary>
        /// These are used for reads in GetAsync; the infos repository is also used in DeleteAsync.
        /// </summary>
        private readonly IAlbumInfosRepository _courseAlbumInfosRepository;
        private readonly ICategoriesRepository _categoriesRepository;
        private readonly ITagsRepository _tagsRepository;

        public AlbumsAdminAppService(IChannelsRepository channelsRepository, IAlbumsRepository albumsRepository, AlbumsManager albumsManager, IAlbumCategoriesRepository courseAlbumCategoriesRepository, IAlbumTagsRepository courseAlbumTagsRepository, AlbumInfosManager courseAlbumInfosManager, AlbumCategoriesManager courseAlbumCategoriesManager, AlbumTagsManager courseAlbumTagsManager, IAlbumInfosRepository courseAlbumInfosRepository, ICategoriesRepository categoriesRepository, ITagsRepository tagsRepository)
        {
            _channelsRepository = channelsRepository;
            _albumsRepository = albumsRepository;
            _albumsManager = albumsManager;
            _courseAlbumCategoriesRepository = courseAlbumCategoriesRepository;
            _courseAlbumTagsRepository = courseAlbumTagsRepository;
            _courseAlbumInfosManager = courseAlbumInfosManager;
            _courseAlbumCategoriesManager = courseAlbumCategoriesManager;
            _courseAlbumTagsManager = courseAlbumTagsManager;

            _courseAlbumInfosRepository = courseAlbumInfosRepository;
            _categoriesRepository = categoriesRepository;
            _tagsRepository = tagsRepository;



        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual async Task<ResponseData<AlbumsDto>> GetAsync(Guid id)
        {
            var response = new ResponseData<AlbumsDto>();
            try
            {


                // Filtering a list and taking FirstOrDefault returns null for an unknown id
                // instead of throwing, which leads to the NotFoundData result below.
                var model = (await _albumsRepository.GetListAsync(x => x.Id == id)).FirstOrDefault();
                if (model == null)
                {
                    response.Status = ResponseStatus.NotFoundData;
                    return response;

                }

                // Mapping has to come before the loops below, because they add to this DTO's
                // CategoryList and TagList, so those lists must exist after mapping.
                response.Data = ObjectMapper.Map<Albums, AlbumsDto>(model);



                var albumCategories = await _courseAlbumCategoriesRepository.GetQueryableAsync();
                var allCategories = await _categoriesRepository.GetQueryableAsync();
                // Joins this album's link rows to the category table and runs as one query at
                // ToList; a link whose CategoryId matches no category drops out of the inner join.
                var categoryList = (from courseAlbumCategories in albumCategories
                                    join categories in allCategories on courseAlbumCategories.CategoryId equals categories.Id

                                    where courseAlbumCategories.AlbumId == model.Id
                                    select categories).ToList();
                // ToList returns a list even when there are no matches, so an album with no
                // categories just leaves CategoryList empty.
                if (categoryList != null)
                {
                    foreach (var cate in categoryList)
                    {
                        response.Data.CategoryList.Add(new AlbumsDtoCategories
                        {
                            Id = cate.Id,
                            Title = cate.Title
                        });
                    }
                }
                var albumTags = await _courseAlbumTagsRepository.GetQueryableAsync();
                var allTags = await _tagsRepository.GetQueryableAsync();
                // Same join for tags, returning the tag entities so both Id and Name can be
                // copied.
                var tagList = (from courseAlbumTag in albumTags
                               join tags in allTags on courseAlbumTag.TagId equals tags.Id
                               where courseAlbumTag.AlbumId == model.Id
                               select tags).ToList();
                if (tagList != null)
                {
                    foreach (var tag in tagList)
                    {
                        response.Data.TagList.Add(new AlbumsDtoTags
                        {
                            Id = tag.Id,
                            Name = tag.Name
                        });
                    }
                }
                // Info content is stored apart from the album; only the first matching row is
                // used, and with no row Content keeps whatever the mapping set.
                var courseInfo = (await _courseAlbumInfosRepository.GetListAsync(x => x.AlbumId == id)).FirstOrDefault();
                if (courseInfo != null)
                {
                    response.Data.Content = courseInfo.Content;
                }

               
                
                // Reached only when every lookup above succeeds; if any step throws, Status is not
                // set to Success and the caught message is returned.
                response.Status = ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                response.Message = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// The album, its info, its category links and its tag links are all written inside this
        /// one unit of work, and an error rolls all of them back.
        /// </summary>
        [Authorize("Course.Admin.Albums.Create")]
        [UnitOfWork]
        public virtual async Task<ResponseData<AlbumsCreateResponseDto>> InsertAsync(AlbumsCreateDto input)
        {
            var response = new ResponseData<AlbumsCreateResponseDto>();
            try
            {
                // The created album comes first because its Id, and its SiteId for tags, are
                // passed to every later manager call.
                var albums = await _albumsManager.CreateAsync(input.ChannelId, input.Title, input.SEOTitle, input.SEOKeyword, input.SEODescription, input.Code, input.Synopsis, input.AuthorName, input.Thumb, input.TotalCount, input.VirtualViewCount, input.VirtualFavoriteCount, input.VirtualShareCount, input.ShareICO, input.IsTop, input.IsHot, input.Status, input.Sort);
                var courseInfo = await _courseAlbumInfosManager.CreateAsync(albums.Id ,input.Content);
                await _courseAlbumCategoriesManager.CreateAsync(albums.Id ,input.CategoryList);
                // Tag links get the album's SiteId here, while UpdateAsync passes only the album
                // id and tag list.
                await _courseAlbumTagsManager.CreateAsync(albums.Id ,albums.SiteId ,input.TagList);
                response.Data = ObjectMapper.Map<Albums, AlbumsCreateResponseDto>(albums);
                response.Data.Content = courseInfo.Content;
                // Category and tag lists are copied from the input, not read back from storage.
                response.Data.CategoryList = input.CategoryList;
                response.Data.TagList = input.TagList;
                response.Status = ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so without an explicit rollback the unit of work
                // would end normally and keep the partial writes made before the failure.
                await CurrentUnitOfWork.RollbackAsync();
                response.Message = ex.Message;
            }
            return response;
        }
        [Authorize("Course.Admin.Albums.Update")]
        public virtual async Task<ResponseData<AlbumsUpdateResponseDto>> UpdateAsync(Guid id, AlbumsUpdateDto input)
        {
            var response = new ResponseData<AlbumsUpdateResponseDto>();
            try
            {
                // The album is updated first, and its returned Id then keys the info, category and
                // tag updates.
                var albums = await _albumsManager.UpdateAsync(id, input.Title, input.SEOTitle, input.SEOKeyword, input.SEODescription, input.Code, input.Synopsis, input.AuthorName, input.Thumb, input.TotalCount, input.VirtualViewCount, input.VirtualFavoriteCount, input.VirtualShareCount, input.ShareICO, input.IsTop, input.IsHot, input.Status, input.Sort);
                var courseInfo = await _courseAlbumInfosManager.UpdateAsync(albums.Id ,input.Content);
                await _courseAlbumCategoriesManager.UpdateAsync(albums.Id ,input.CategoryList);
                await _courseAlbumTagsManager.UpdateAsync(albums.Id ,input.TagList);
                response.Data = ObjectMapper.Map<Albums, AlbumsUpdateResponseDto>(albums);
                response.Data.Content = courseInfo.Content;
                // As in InsertAsync, the response lists repeat the input rather than the stored
                // state.
                response.Data.CategoryList = input.CategoryList;
                response.Data.TagList = input.TagList;
                response.Status = ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                // Rolls back the album, info and link changes made before the failure, since the
                // caught exception would not otherwise end the unit of work with an error.
                await CurrentUnitOfWork.RollbackAsync();
                response.Message = ex.Message;
            }
            return response;
        }
        [Authorize("Course.Admin.Albums.Delete")]
        public virtual async Task<ResponseData<QuaviNia.XTime.Admin.Course.Dtos.AlbumsDeleteResponseDto>> DeleteAsync(Guid id)
        {
            var response = new ResponseData<QuaviNia.XTime.Admin.Course.Dtos.AlbumsDeleteResponseDto>();
            try
            {
                // The album is removed by id; the dependent rows are then deleted by AlbumId
                // predicate, and each of those deletes may match zero rows.
                await _albumsRepository.DeleteAsync(id);

                
                await _courseAlbumInfosRepository.DeleteAsync(x => x.AlbumId == id);

                
                await _courseAlbumTagsRepository.DeleteAsync(x => x.AlbumId == id);

                
                await _courseAlbumCategoriesRepository.DeleteAsync(x => x.AlbumId == id);
               
                // Result is true only when all four deletes complete without throwing.
                response.Data = new QuaviNia.XTime.Admin.Course.Dtos.AlbumsDeleteResponseDto { Result = true };
                response.Status = ResponseStatus.Success;
            }
            catch (Exception ex)
            {
                response.Message = ex.Message;
            }
            return response;
        }
        public virtual async Task<ResponseData<PagedResultDto<AlbumsPageDto>>> GetPageAsync(AlbumsPageRequestDto input)
        {
            var response = new ResponseData<PagedResultDto<AlbumsPageDto>>();
            // NowPage is 1-based: NowPage 3 with PageSize 10 gives SkipCount 20 and takes rows 21
            // to 30.
            var sortingDto = new PagedAndSortedResultRequestDto
            {
                MaxResultCount = input.PageSize,
                SkipCount = (input.NowPage - 1) * input.PageSize,
                Sorting = input.Sorting
            };
            var albums = await _albumsRepository.GetQueryableAsync();
            var albumTags = await _courseAlbumTagsRepository.GetQueryableAsync();
            var albumCategories = await _courseAlbumCategoriesRepository.GetQueryableAsync();
            var channel = await _channelsRepository.GetQueryableAsync();
            // The inner join leaves out albums whose ChannelId matches no channel, so they appear
            // in neither the page nor the total.
            var query = (from album in albums
                         join channels in channel on album.ChannelId equals channels.Id

                         select new AlbumsPageDto
                         {
                             Id = album.Id,
                             ChannelId = album.ChannelId,
                             ChannelTitle = channels.Title,
                             Title = album.Title,
                             SEOTitle = album.SEOTitle,
                             SEOKeyword = album.SEOKeyword,
                             SEODescription = album.SEODescription,
                             Code = album.Code,
                             Synopsis = album.Synopsis,
                             AuthorName = album.AuthorName,
                             Thumb = album.Thumb,
                             TotalCount = album.TotalCount,
                             VirtualViewCount = album.VirtualViewCount,
                             VirtualFavoriteCount = album.VirtualFavoriteCount,
                             VirtualShareCount = album.VirtualShareCount,
                             ShareICO = album.ShareICO,
                             IsTop = album.IsTop,
                             IsHot = album.IsHot,
                             Status = album.Status,
                             Sort = album.Sort,
                             CreationTime = album.CreationTime
                         });
            // The count runs over the joined query before sorting and paging, so it is the total
            // across all pages.
            long total = query.LongCount();
            // Sorting is a System.Linq.Dynamic.Core expression string such as "Sort desc", and a
            // blank value falls back to ordering by Id so Skip and Take get a stable order.
            var list = query.OrderBy(string.IsNullOrWhiteSpace(sortingDto.Sorting) ? "Id" : sortingDto.Sorting)
                        .Skip(sortingDto.SkipCount)
                        .Take(sortingDto.MaxResultCount)
                        .ToList();
            if (list != null)
            {

                // Each item on the page runs two more queries, for category links and tag links,
                // so a page of 10 adds 20 queries.
                foreach (var item in list)
                {
                    var categoryList = (from albumsCategories in albumCategories
                                        where albumsCategories.AlbumId == item.Id
                                        select albumsCategories).ToList();
                    foreach (var categories in categoryList)
                    {
                        // The page DTO gets only category ids, unlike GetAsync, which returns ids
                        // with titles.
                        item.CategoryList.Add(categories.CategoryId);
                    }
                    var tagList = (from albumsTag in albumTags
                                   where albumsTag.AlbumId == item.Id
                                   select albumsTag).ToList();
                    foreach (var tags in tagList)
                    {
                        // Tags likewise contribute only their ids.
                        item.TagList.Add(tags.TagId);
                    }
                }

            }
            // TotalCount is the unpaged count from above, while Items holds only the requested
            // page.
            response.Data = new PagedResultDto<AlbumsPageDto>
            {
                Items = list,
                TotalCount = total
            };
            response.Status = ResponseStatus.Success;
            return response;

        }




    }
}
