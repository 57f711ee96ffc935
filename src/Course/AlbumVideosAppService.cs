/*
 * Exposes create, read, update, delete and paged, sorted listing of AlbumVideos records keyed by
 * Guid, inheriting all logic from ABP's CrudAppService, which maps entities to the given DTO types
 * and checks a permission policy before each operation.
 */
using System;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Content;
using QuaviNia.XTime.Course.Course.App.Dtos;
using QuaviNia.XTime.Course.Course;

namespace QuaviNia.XTime.Course.Course
{
    public class AlbumVideosAppService : CrudAppService<AlbumVideos, AlbumVideosDto, Guid, PagedAndSortedResultRequestDto, AlbumVideosCreateDto, AlbumVideosUpdateDto>, IAlbumVideosAppService
    {
        /// <summary>
        /// Reading one record and listing share one policy, while each write operation needs its
        /// own.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "Course.AlbumVideos";
        protected override string GetListPolicyName { get; set; } = "Course.AlbumVideos";
        protected override string CreatePolicyName { get; set; } = "Course.AlbumVideos.Create";
        protected override string UpdatePolicyName { get; set; } = "Course.AlbumVideos.Update";
        protected override string DeletePolicyName { get; set; } = "Course.AlbumVideos.Delete";

        private readonly IAlbumVideosRepository _repository;

        /// <summary>
        /// The same repository goes to the base class, which performs the operations.
        /// </summary>
        public AlbumVideosAppService(IAlbumVideosRepository repository) : base(repository)
        {
            _repository = repository;
        }
    }
}
