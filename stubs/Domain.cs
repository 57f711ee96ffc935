// Stand-in for ABP's Volo.Abp.Ddd.Domain entities and repositories and for the database behind them
// (not served by NuGet here): an in-memory repository keeps its rows for the application's lifetime.
using System.Linq.Expressions;
using System.Reflection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Uow;

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        public TKey Id { get; set; }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity> where TEntity : class
    {
        Task<IQueryable<TEntity>> GetQueryableAsync();
        Task<IQueryable<TEntity>> WithDetailsAsync();
        Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);
        Task<TEntity> InsertAsync(TEntity entity);
        Task DeleteAsync(Expression<Func<TEntity, bool>> predicate);
    }

    public interface IRepository<TEntity, TKey> : IRepository<TEntity> where TEntity : Entity<TKey>
    {
        /// <summary>Throws KeyNotFoundException when no entity has this id.</summary>
        Task<TEntity> GetAsync(TKey id);
        Task DeleteAsync(TKey id);
    }

    public abstract class InMemoryRepository<TEntity> : IRepository<TEntity>, ISingletonDependency where TEntity : class
    {
        private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly List<TEntity> _items = new();

        /// <summary>The rows; the current unit of work keeps a copy of them from its first touch.</summary>
        protected List<TEntity> Items
        {
            get
            {
                UnitOfWork.Current?.Track(this, () =>
                {
                    var rows = _items.Select(e => (TEntity)CloneMethod.Invoke(e, null)).ToList();
                    return () =>
                    {
                        _items.Clear();
                        _items.AddRange(rows);
                    };
                });
                return _items;
            }
        }

        /// <summary>
        /// Queries run on a copy of the list made at this call, so rows inserted or deleted
        /// afterwards are not seen, unlike an ABP repository over a database, whose queryable reads
        /// the table when enumerated.
        /// </summary>
        public Task<IQueryable<TEntity>> GetQueryableAsync() => Task.FromResult(Items.ToList().AsQueryable());

        public Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

        public Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate)
            => Task.FromResult(Items.AsQueryable().Where(predicate).ToList());

        public Task<TEntity> InsertAsync(TEntity entity)
        {
            // An empty Guid id gets a random Guid.NewGuid value here, where ABP fills it from its
            // IGuidGenerator, which by default makes sequential ids.
            if (entity is Entity<Guid> { Id: var id } guidEntity && id == Guid.Empty)
            {
                guidEntity.Id = Guid.NewGuid();
            }
            Items.Add(entity);
            return Task.FromResult(entity);
        }

        public Task DeleteAsync(Expression<Func<TEntity, bool>> predicate)
        {
            Items.RemoveAll(new Predicate<TEntity>(predicate.Compile()));
            return Task.CompletedTask;
        }
    }

    public abstract class InMemoryRepository<TEntity, TKey> : InMemoryRepository<TEntity>, IRepository<TEntity, TKey>
        where TEntity : Entity<TKey>
    {
        public Task<TEntity> GetAsync(TKey id)
        {
            return Task.FromResult(Items.FirstOrDefault(e => e.Id.Equals(id))
                ?? throw new KeyNotFoundException($"There is no {typeof(TEntity).Name} with id {id}"));
        }

        public Task DeleteAsync(TKey id) => DeleteAsync(e => e.Id.Equals(id));
    }
}
