using AutoMapper;
using QuaviNia.XTime.Course.Course;
using QuaviNia.XTime.Course.Course.Admin.Dtos;

namespace QuaviNia.XTime.Course;

/* You can configure your AutoMapper mapping configuration in this class. See the AutoMapper documentation
 * for all configuration options: https://docs.automapper.org/en/stable/Configuration.html
 */
public class CourseAdminApplicationAutoMapperProfile : Profile
{
    /// <summary>
    /// Every map here uses MemberList.Source, so configuration validation checks that each entity
    /// member is consumed by the admin DTO rather than that each DTO member is filled.
    /// </summary>
    public CourseAdminApplicationAutoMapperProfile()
    {
        /* You can configure your AutoMapper mapping configuration here.
         * Alternatively, you can split your mapping configurations
         * into multiple profile classes for a better organization. */
        CreateMap<Albums, AlbumsCreateResponseDto>(MemberList.Source);
        // AlbumsDto here is the admin DTO namespace type, distinct from the app-side AlbumsDto
        // mapped in the other profile.
        CreateMap<Albums, AlbumsDto>(MemberList.Source);
        CreateMap<Albums, AlbumsUpdateResponseDto>(MemberList.Source);
        CreateMap<AlbumVideos, AlbumVideosDto>(MemberList.Source);
        CreateMap<AlbumVideos, AlbumVideosCreateResponseDto>(MemberList.Source);
        CreateMap<AlbumVideos, AlbumVideosUpdateResponseDto>(MemberList.Source);
        CreateMap<AlbumVideos, AlbumVideosPageDto>(MemberList.Source);
    }
}
