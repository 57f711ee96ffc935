/*
 * Maintains the rows that hang off an album: its body text, its category links and its tag links.
 * Each manager is a transient dependency that gets its repositories through the constructor.
 * Creating inserts one row per item. Updating the text edits the album's existing row or inserts
 * one; updating links deletes every row for the album and inserts the new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Course.Course.Manager
{
    public class AlbumInfosManager : ITransientDependency
    {
        private readonly IAlbumInfosRepository _albumInfosRepository;

        public AlbumInfosManager(IAlbumInfosRepository albumInfosRepository)
        {
            _albumInfosRepository = albumInfosRepository;
        }

        /// <summary>
        /// Inserts without checking for an existing row, so calling it twice for one album leaves
        /// two rows, and UpdateAsync then edits only the first.
        /// </summary>
        public Task<AlbumInfos> CreateAsync(Guid albumId, string content)
        {
            return _albumInfosRepository.InsertAsync(new AlbumInfos { AlbumId = albumId, Content = content });
        }

        /// <summary>
        /// Updates the album's info, or adds it when the album has none.
        /// </summary>
        public async Task<AlbumInfos> UpdateAsync(Guid albumId, string content)
        {
            // Finds the album's row by predicate, since AlbumInfos has no key of its own.
            var albumInfos = (await _albumInfosRepository.GetListAsync(x => x.AlbumId == albumId)).FirstOrDefault();
            if (albumInfos == null)
            {
                return await CreateAsync(albumId, content);
            }
            // Sets Content on the object the lookup returned; no repository call follows.
            albumInfos.Content = content;
            return albumInfos;
        }
    }

    public class AlbumCategoriesManager : ITransientDependency
    {
        private readonly IAlbumCategoriesRepository _albumCategoriesRepository;

        public AlbumCategoriesManager(IAlbumCategoriesRepository albumCategoriesRepository)
        {
            _albumCategoriesRepository = albumCategoriesRepository;
        }

        public async Task<List<AlbumCategories>> CreateAsync(Guid albumId, List<Guid> categoryList)
        {
            var albumCategories = new List<AlbumCategories>();
            // Inserts one link per id, in list order. An empty list inserts nothing and returns an
            // empty list, and a repeated id gives a repeated link.
            foreach (var categoryId in categoryList)
            {
                albumCategories.Add(await _albumCategoriesRepository.InsertAsync(new AlbumCategories { AlbumId = albumId, CategoryId = categoryId }));
            }
            return albumCategories;
        }

        /// <summary>
        /// Replaces the album's category links with the given list.
        /// </summary>
        public async Task<List<AlbumCategories>> UpdateAsync(Guid albumId, List<Guid> categoryList)
        {
            // Deleting comes before inserting so the album ends with exactly the new list. With
            // links {A, B} and input {B, C}, both old rows are removed, then B and C are inserted.
            await _albumCategoriesRepository.DeleteAsync(x => x.AlbumId == albumId);
            return await CreateAsync(albumId, categoryList);
        }
    }

    public class AlbumTagsManager : ITransientDependency
    {
        private readonly IAlbumTagsRepository _albumTagsRepository;
        private readonly IAlbumsRepository _albumsRepository;

        public AlbumTagsManager(IAlbumTagsRepository albumTagsRepository, IAlbumsRepository albumsRepository)
        {
            _albumTagsRepository = albumTagsRepository;
            _albumsRepository = albumsRepository;
        }

        public async Task<List<AlbumTags>> CreateAsync(Guid albumId, Guid siteId, List<Guid> tagList)
        {
            var albumTags = new List<AlbumTags>();
            foreach (var tagId in tagList)
            {
                albumTags.Add(await _albumTagsRepository.InsertAsync(new AlbumTags { AlbumId = albumId, TagId = tagId, SiteId = siteId }));
            }
            return albumTags;
        }

        /// <summary>
        /// Replaces the album's tag links with the given list; the links keep the album's SiteId.
        /// </summary>
        public async Task<List<AlbumTags>> UpdateAsync(Guid albumId, List<Guid> tagList)
        {
            // The album is loaded before anything is deleted, so a lookup that fails leaves the
            // old links in place; its SiteId goes onto every new link.
            var albums = await _albumsRepository.GetAsync(albumId);
            await _albumTagsRepository.DeleteAsync(x => x.AlbumId == albumId);
            return await CreateAsync(albumId, albums.SiteId, tagList);
        }
    }
}
