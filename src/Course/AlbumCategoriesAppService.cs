/*
 * Exposes create, read, list, update and delete for album–category links whose key has two parts,
 * AlbumId and CategoryId. The ABP base class runs each operation and checks the policy named for
 * it. It then calls back into the overrides here, which find, delete and sort rows by both key
 * parts.
 */
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using QuaviNia.XTime.Course.Course.App.Dtos;

namespace QuaviNia.XTime.Course.Course
{

    public class AlbumCategoriesAppService : AbstractKeyCrudAppService<AlbumCategories, AlbumCategoriesDto, AlbumCategoriesKey,
          PagedAndSortedResultRequestDto, AlbumCategoriesCreateDto, AlbumCategoriesUpdateDto>, IAlbumCategoriesAppService
    {
        private readonly IAlbumCategoriesRepository _repository;

        /// <summary>
        /// Reading one row and listing rows share a single policy, so a user granted it can do
        /// both.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "Course.AlbumCategories";
        protected override string GetListPolicyName { get; set; } = "Course.AlbumCategories";
        protected override string CreatePolicyName { get; set; } = "Course.AlbumCategories.Create";
        protected override string UpdatePolicyName { get; set; } = "Course.AlbumCategories.Update";
        protected override string DeletePolicyName { get; set; } = "Course.AlbumCategories.Delete";

        public AlbumCategoriesAppService(IAlbumCategoriesRepository repository) : base(repository)
        {
            _repository = repository;
        }

        protected override Task DeleteByIdAsync(AlbumCategoriesKey id)
        {
            // Both key parts must match; matching on AlbumId alone would remove every category
            // link of that album.
            return _repository.DeleteAsync(e => e.AlbumId == id.AlbumId && e.CategoryId == id.CategoryId);
        }

        protected override async Task<AlbumCategories> GetEntityByIdAsync(AlbumCategoriesKey id)
        {
            // WithDetailsAsync brings in the related data set up for detail reads, and
            // FirstOrDefaultAsync yields null when no row has this key pair.
            return await AsyncExecuter.FirstOrDefaultAsync((await _repository.WithDetailsAsync()).Where(e => e.AlbumId == id.AlbumId && e.CategoryId == id.CategoryId));
        }

        protected override IQueryable<AlbumCategories> ApplyDefaultSorting(IQueryable<AlbumCategories> query)
        {
            // Sorting by both key parts gives every row one place, so paging neither repeats nor
            // skips rows.
            return query.OrderBy(e => e.AlbumId).ThenBy(e => e.CategoryId);
        }
    }
}
