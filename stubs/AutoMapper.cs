// Stand-in for ABP's Volo.Abp.ObjectMapping and Volo.Abp.AutoMapper (not served by NuGet here):
// one AutoMapper configuration, built from the assemblies given to AddMaps, does the mapping.
using System.Reflection;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperModule : AbpModule
    {
    }

    public class AbpAutoMapperOptions
    {
        public List<Assembly> Assemblies { get; } = new();
        public bool Validate { get; private set; }

        public void AddMaps<TModule>(bool validate = false)
        {
            Assemblies.Add(typeof(TModule).Assembly);
            // Unlike ABP, which validates only the profiles added with validate set, one true here
            // validates every added assembly.
            Validate |= validate;
        }
    }

    public class AutoMapperObjectMapper : IObjectMapper
    {
        private readonly IMapper _mapper;

        public AutoMapperObjectMapper(IOptions<AbpAutoMapperOptions> options)
        {
            var configuration = new MapperConfiguration(cfg => cfg.AddMaps(options.Value.Assemblies));
            if (options.Value.Validate)
            {
                configuration.AssertConfigurationIsValid();
            }
            _mapper = configuration.CreateMapper();
        }

        public TDestination Map<TSource, TDestination>(TSource source) => _mapper.Map<TSource, TDestination>(source);

        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
            => _mapper.Map(source, destination);
    }

    public static class AbpAutoMapperServiceCollectionExtensions
    {
        /// <summary>
        /// TContext is ignored here, so only the plain IObjectMapper is registered, unlike ABP,
        /// which also registers a mapper for IObjectMapper&lt;TContext&gt;.
        /// </summary>
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            services.TryAddSingleton<IObjectMapper, AutoMapperObjectMapper>();
            return services;
        }
    }
}
