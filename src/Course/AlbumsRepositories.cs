/*
 * Declares a repository contract for each album type and backs each with an InMemoryRepository
 * subclass that adds no members. Albums and AlbumVideos are fetched by Guid. The info and link
 * rows have no key type, so the managers find and delete them by an AlbumId predicate.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.Course.Course
{
    public interface IAlbumsRepository : IRepository<Albums, Guid>
    {
    }

    public interface IAlbumVideosRepository : IRepository<AlbumVideos, Guid>
    {
    }

    public interface IAlbumInfosRepository : IRepository<AlbumInfos>
    {
    }

    public interface IAlbumCategoriesRepository : IRepository<AlbumCategories>
    {
    }

    public interface IAlbumTagsRepository : IRepository<AlbumTags>
    {
    }

    public class AlbumsRepository : InMemoryRepository<Albums, Guid>, IAlbumsRepository
    {
    }

    public class AlbumVideosRepository : InMemoryRepository<AlbumVideos, Guid>, IAlbumVideosRepository
    {
    }

    public class AlbumInfosRepository : InMemoryRepository<AlbumInfos>, IAlbumInfosRepository
    {
    }

    public class AlbumCategoriesRepository : InMemoryRepository<AlbumCategories>, IAlbumCategoriesRepository
    {
    }

    public class AlbumTagsRepository : InMemoryRepository<AlbumTags>, IAlbumTagsRepository
    {
    }
}
