// Stand-ins for ABP parts not served by NuGet here: the unit-of-work attribute, the unit of work
// that rolls the in-memory store back, and the identity module, which no job needs beyond its name.
using Volo.Abp.Modularity;

namespace Volo.Abp.Uow
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class UnitOfWorkAttribute : Attribute
    {
    }

    /// <summary>
    /// One unit of work per application service call through the proxy of AbpDddApplicationModule.
    /// The in-memory store has no transaction, so each repository hands in a copy of its rows the
    /// first time the call touches it, and RollbackAsync puts those copies back.
    /// </summary>
    public class UnitOfWork
    {
        private static readonly AsyncLocal<UnitOfWork> CurrentUnitOfWork = new();
        private readonly Dictionary<object, Action> _restores = new();

        public static UnitOfWork Current
        {
            get => CurrentUnitOfWork.Value;
            set => CurrentUnitOfWork.Value = value;
        }

        public void Track(object repository, Func<Action> copyRows)
        {
            if (!_restores.ContainsKey(repository))
            {
                _restores[repository] = copyRows();
            }
        }

        public Task RollbackAsync()
        {
            foreach (var restore in _restores.Values)
            {
                restore();
            }
            _restores.Clear();
            return Task.CompletedTask;
        }
    }
}

namespace Volo.Abp.Identity
{
    public class AbpIdentityApplicationModule : AbpModule
    {
    }
}
