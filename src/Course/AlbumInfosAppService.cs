/*
 * Exposes create, read, list, update and delete for album info rows keyed by AlbumId alone. The
 * ABP base class checks the policy named for each operation and calls back into the overrides
 * here, which find, delete and order rows by that single id.
 */
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using QuaviNia.XTime.Course.Course.App.Dtos;

namespace QuaviNia.XTime.Course.Course
{

    public class AlbumInfosAppService : AbstractKeyCrudAppService<AlbumInfos, AlbumInfosDto, AlbumInfosKey,
          PagedAndSortedResultRequestDto, AlbumInfosCreateDto, AlbumInfosUpdateDto>, IAlbumInfosAppService
    {
        private readonly IAlbumInfosRepository _repository;

        protected override string GetPolicyName { get; set; } = "Course.AlbumInfos";
        protected override string GetListPolicyName { get; set; } = "Course.AlbumInfos";
        protected override string CreatePolicyName { get; set; } = "Course.AlbumInfos.Create";
        protected override string UpdatePolicyName { get; set; } = "Course.AlbumInfos.Update";
        protected override string DeletePolicyName { get; set; } = "Course.AlbumInfos.Delete";

        public AlbumInfosAppService(IAlbumInfosRepository repository) : base(repository)
        {
            _repository = repository;
        }

        protected override Task DeleteByIdAsync(AlbumInfosKey id)
        {
            // Every row with this AlbumId is deleted, since the key has no second part.
            return _repository.DeleteAsync(e => e.AlbumId == id.AlbumId);
        }

        protected override async Task<AlbumInfos> GetEntityByIdAsync(AlbumInfosKey id)
        {
            // Returns null when no row has this AlbumId; related data comes from WithDetailsAsync.
            return await AsyncExecuter.FirstOrDefaultAsync((await _repository.WithDetailsAsync()).Where(e => e.AlbumId == id.AlbumId));
        }

        protected override IQueryable<AlbumInfos> ApplyDefaultSorting(IQueryable<AlbumInfos> query)
        {
            // AlbumId is the whole key, so ordering by it alone gives paging a stable order.
            return query.OrderBy(e => e.AlbumId);
        }
    }
}
