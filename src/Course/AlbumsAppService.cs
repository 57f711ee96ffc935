/*
 * Provides CRUD endpoints for albums and for album-tag links by reusing ABP's generic CRUD
 * services, which handle mapping, paging and the policy checks named in each class. Albums use a
 * plain Guid key. Album-tag links use a composite key of AlbumId and TagId, so that service
 * overrides lookup, deletion and default sorting to match on both parts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Course.Course.App.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Identity;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp.ObjectMapping;
using Volo.Abp.AutoMapper;

namespace QuaviNia.XTime.Course.Course
{
    public class AlbumsAppService : CrudAppService<Albums, AlbumsDto, Guid, PagedAndSortedResultRequestDto, AlbumsCreateDto, AlbumsUpdateDto>, IAlbumsAppService
    {
        private readonly IAlbumsRepository _repository;

        /// <summary>
        /// Reading one album and listing albums share a single policy, while each write operation
        /// needs its own.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "Course.Albums";
        protected override string GetListPolicyName { get; set; } = "Course.Albums";
        protected override string CreatePolicyName { get; set; } = "Course.Albums.Create";
        protected override string UpdatePolicyName { get; set; } = "Course.Albums.Update";
        protected override string DeletePolicyName { get; set; } = "Course.Albums.Delete";

        public AlbumsAppService(IAlbumsRepository repository)
            : base(repository)
        {
            _repository = repository;
        }
    }

    /// <summary>
    /// The key is the pair AlbumId and TagId, so rows cannot be found by a single id. The overrides
    /// below do the lookup and deletion by both parts instead.
    /// </summary>
    public class AlbumTagsAppService : AbstractKeyCrudAppService<AlbumTags, AlbumTagsDto, AlbumTagsKey, PagedAndSortedResultRequestDto, AlbumTagsCreateDto, AlbumTagsUpdateDto>, IAlbumTagsAppService
    {
        private readonly IAlbumTagsRepository _repository;

        protected override string GetPolicyName { get; set; } = "Course.AlbumTags";
        protected override string GetListPolicyName { get; set; } = "Course.AlbumTags";
        protected override string CreatePolicyName { get; set; } = "Course.AlbumTags.Create";
        protected override string UpdatePolicyName { get; set; } = "Course.AlbumTags.Update";
        protected override string DeletePolicyName { get; set; } = "Course.AlbumTags.Delete";

        public AlbumTagsAppService(IAlbumTagsRepository repository)
            : base(repository)
        {
            _repository = repository;
        }

        protected override async Task DeleteByIdAsync(AlbumTagsKey id)
        {
            // Removes every row matching both parts of the key. Matching on only one part would
            // delete all links of an album or of a tag.
            await _repository.DeleteAsync(e => e.AlbumId == id.AlbumId && e.TagId == id.TagId);
        }

        protected override async Task<AlbumTags> GetEntityByIdAsync(AlbumTagsKey id)
        {
            // Returns null when no row matches both parts. WithDetailsAsync lets related details
            // load together with the entity.
            return await AsyncExecuter.FirstOrDefaultAsync(
                (await _repository.WithDetailsAsync()).Where(e => e.AlbumId == id.AlbumId && e.TagId == id.TagId)
            );
        }

        /// <summary>
        /// Used when the request gives no sorting; rows sharing an AlbumId are ordered by TagId.
        /// </summary>
        protected override IQueryable<AlbumTags> ApplyDefaultSorting(IQueryable<AlbumTags> query)
        {
            return query.OrderBy(e => e.AlbumId).ThenBy(e => e.TagId);
        }
    }
}
