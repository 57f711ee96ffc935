// Stand-in for ABP's Volo.Abp.Ddd.Application (not served by NuGet here): the application service
// base classes. ServiceProvider is handed in by AbpDddApplicationModule; policies are checked
// against the sign-in stand-in, CurrentUser.
using System.Linq.Dynamic.Core;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Linq;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Uow;
using Volo.Abp.Users;

namespace Volo.Abp.Linq
{
    /// <summary>
    /// Imitates ABP's application service bases. In AbstractKeyCrudAppService each CRUD call checks
    /// a policy, calls the repository and maps through ObjectMapper, and CrudAppService supplies
    /// lookup and delete by entity key. FirstOrDefaultAsync here always runs the query
    /// synchronously, unlike ABP's AsyncQueryableExecuter, which hands it to a registered async
    /// provider when one matches.
    /// </summary>
    public class AsyncQueryableExecuter
    {
        public Task<T> FirstOrDefaultAsync<T>(IQueryable<T> queryable) => Task.FromResult(queryable.FirstOrDefault());
    }
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService
    {
    }

    public interface ICrudAppService<TGetOutputDto, in TKey, in TGetListInput, in TCreateInput, in TUpdateInput> : IApplicationService
    {
        Task<TGetOutputDto> GetAsync(TKey id);
        Task<PagedResultDto<TGetOutputDto>> GetListAsync(TGetListInput input);
        Task<TGetOutputDto> CreateAsync(TCreateInput input);
        Task<TGetOutputDto> UpdateAsync(TKey id, TUpdateInput input);
        Task DeleteAsync(TKey id);
    }

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        public IServiceProvider ServiceProvider { get; set; }
        protected Type LocalizationResource { get; set; }
        protected Type ObjectMapperContext { get; set; }
        /// <summary>
        /// Always resolves the plain IObjectMapper and ignores ObjectMapperContext, unlike ABP,
        /// which resolves IObjectMapper&lt;TContext&gt; for the context type when one is set.
        /// </summary>
        protected IObjectMapper ObjectMapper => ServiceProvider.GetRequiredService<IObjectMapper>();
        protected AsyncQueryableExecuter AsyncExecuter { get; } = new();
        protected UnitOfWork CurrentUnitOfWork => UnitOfWork.Current;

        /// <summary>
        /// Hands every policy name, null and empty included, to CurrentUser.Check. ABP returns
        /// without checking when the name is null or empty, and otherwise calls
        /// IAuthorizationService.CheckAsync.
        /// </summary>
        protected Task CheckPolicyAsync(string policyName)
        {
            ServiceProvider.GetRequiredService<CurrentUser>().Check(policyName);
            return Task.CompletedTask;
        }
    }

    public abstract class AbstractKeyCrudAppService<TEntity, TGetOutputDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        : ApplicationService, ICrudAppService<TGetOutputDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        where TEntity : class
        where TGetListInput : PagedAndSortedResultRequestDto
    {
        protected IRepository<TEntity> Repository { get; }

        protected virtual string GetPolicyName { get; set; }
        protected virtual string GetListPolicyName { get; set; }
        protected virtual string CreatePolicyName { get; set; }
        protected virtual string UpdatePolicyName { get; set; }
        protected virtual string DeletePolicyName { get; set; }

        protected AbstractKeyCrudAppService(IRepository<TEntity> repository)
        {
            Repository = repository;
        }

        public virtual async Task<TGetOutputDto> GetAsync(TKey id)
        {
            await CheckPolicyAsync(GetPolicyName);
            return ObjectMapper.Map<TEntity, TGetOutputDto>(await GetExistingEntityAsync(id));
        }

        public virtual async Task<PagedResultDto<TGetOutputDto>> GetListAsync(TGetListInput input)
        {
            await CheckPolicyAsync(GetListPolicyName);
            var query = await Repository.GetQueryableAsync();
            // Counts with synchronous LongCount on the raw query. ABP counts through
            // AsyncExecuter.CountAsync after its CreateFilteredQueryAsync hook, which this stub
            // lacks.
            var totalCount = query.LongCount();
            query = string.IsNullOrWhiteSpace(input.Sorting) ? ApplyDefaultSorting(query) : query.OrderBy(input.Sorting);
            var entities = query.PageBy(input).ToList();
            return new PagedResultDto<TGetOutputDto>(totalCount, ObjectMapper.Map<List<TEntity>, List<TGetOutputDto>>(entities));
        }

        public virtual async Task<TGetOutputDto> CreateAsync(TCreateInput input)
        {
            await CheckPolicyAsync(CreatePolicyName);
            // Inserts without autoSave and sets no tenant id, unlike ABP's CreateAsync, which
            // calls TryToSetTenantId and then InsertAsync with autoSave: true.
            var entity = await Repository.InsertAsync(ObjectMapper.Map<TCreateInput, TEntity>(input));
            return ObjectMapper.Map<TEntity, TGetOutputDto>(entity);
        }

        public virtual async Task<TGetOutputDto> UpdateAsync(TKey id, TUpdateInput input)
        {
            await CheckPolicyAsync(UpdatePolicyName);
            var entity = await GetExistingEntityAsync(id);
            // Maps the input onto the loaded entity and stops there; ABP's UpdateAsync then calls
            // Repository.UpdateAsync with autoSave: true.
            ObjectMapper.Map(input, entity);
            return ObjectMapper.Map<TEntity, TGetOutputDto>(entity);
        }

        public virtual async Task DeleteAsync(TKey id)
        {
            await CheckPolicyAsync(DeletePolicyName);
            await DeleteByIdAsync(id);
        }

        private async Task<TEntity> GetExistingEntityAsync(TKey id)
        {
            // A null from GetEntityByIdAsync becomes a KeyNotFoundException here. ABP has no such
            // check; it relies on the repository's GetAsync throwing EntityNotFoundException.
            return await GetEntityByIdAsync(id) ?? throw new KeyNotFoundException($"There is no {typeof(TEntity).Name} with id {id}");
        }

        protected abstract Task<TEntity> GetEntityByIdAsync(TKey id);

        protected abstract Task DeleteByIdAsync(TKey id);

        protected virtual IQueryable<TEntity> ApplyDefaultSorting(IQueryable<TEntity> query)
        {
            // Orders every entity by Id. ABP's CrudAppService orders entities that implement
            // IHasCreationTime by CreationTime, newest first, and all others by Id.
            return query.OrderBy("Id");
        }
    }

    public abstract class CrudAppService<TEntity, TGetOutputDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        : AbstractKeyCrudAppService<TEntity, TGetOutputDto, TKey, TGetListInput, TCreateInput, TUpdateInput>
        where TEntity : Entity<TKey>
        where TGetListInput : PagedAndSortedResultRequestDto
    {
        protected new IRepository<TEntity, TKey> Repository { get; }

        protected CrudAppService(IRepository<TEntity, TKey> repository) : base(repository)
        {
            Repository = repository;
        }

        protected override Task<TEntity> GetEntityByIdAsync(TKey id) => Repository.GetAsync(id);

        protected override Task DeleteByIdAsync(TKey id) => Repository.DeleteAsync(id);
    }
}
