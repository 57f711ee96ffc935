/*
 * Defines the Site side that courses depend on: empty Site modules, channels with a SiteId and
 * title, and categories and tags with a title or name. Each type has a repository contract,
 * implemented by an InMemoryRepository subclass that adds no members.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Site
{
    public class SiteDomainModule : AbpModule
    {
    }

    public class SiteApplicationContractsModule : AbpModule
    {
    }
}

namespace QuaviNia.XTime.Site.Site
{
    public class Channels : Entity<Guid>
    {
        /// <summary>
        /// AlbumsManager.CreateAsync copies this value onto each album created in the channel.
        /// </summary>
        public Guid SiteId { get; set; }
        public string Title { get; set; }
    }

    public interface IChannelsRepository : IRepository<Channels, Guid>
    {
    }

    public class ChannelsRepository : InMemoryRepository<Channels, Guid>, IChannelsRepository
    {
    }
}

namespace QuaviNia.XTime.Site.Common
{
    public class Categories : Entity<Guid>
    {
        public string Title { get; set; }
    }

    public class Tags : Entity<Guid>
    {
        public string Name { get; set; }
    }

    public interface ICategoriesRepository : IRepository<Categories, Guid>
    {
    }

    public interface ITagsRepository : IRepository<Tags, Guid>
    {
    }

    public class CategoriesRepository : InMemoryRepository<Categories, Guid>, ICategoriesRepository
    {
    }

    public class TagsRepository : InMemoryRepository<Tags, Guid>, ITagsRepository
    {
    }
}
