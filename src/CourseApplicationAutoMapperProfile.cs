/*
 * Registers AutoMapper maps for five album entity types. Each entity maps to its read DTO, and
 * each create and update DTO maps back onto its entity.
 */
using AutoMapper;
using QuaviNia.XTime.Course.Course;
using QuaviNia.XTime.Course.Course.App.Dtos;

namespace QuaviNia.XTime.Course;

public class CourseApplicationAutoMapperProfile : Profile
{
    public CourseApplicationAutoMapperProfile()
    {
        /* You can configure your AutoMapper mapping configuration here.
         * Alternatively, you can split your mapping configurations
         * into multiple profile classes for a better organization. */
        CreateMap<Albums, AlbumsDto>();
        // MemberList.Source means validation would demand that every member of the incoming DTO
        // find a target on the entity, while entity members with no source are allowed.
        CreateMap<AlbumsCreateDto, Albums>(MemberList.Source);
        CreateMap<AlbumsUpdateDto, Albums>(MemberList.Source);
        
        CreateMap<AlbumInfos, AlbumInfosDto>();
        CreateMap<AlbumInfosCreateDto, AlbumInfos>(MemberList.Source);
        CreateMap<AlbumInfosUpdateDto, AlbumInfos>(MemberList.Source);
        
        CreateMap<AlbumCategories, AlbumCategoriesDto>();
        CreateMap<AlbumCategoriesCreateDto, AlbumCategories>(MemberList.Source);
        CreateMap<AlbumCategoriesUpdateDto, AlbumCategories>(MemberList.Source);
        
        CreateMap<AlbumTags, AlbumTagsDto>();
        CreateMap<AlbumTagsCreateDto, AlbumTags>(MemberList.Source);
        CreateMap<AlbumTagsUpdateDto, AlbumTags>(MemberList.Source);
        
        CreateMap<AlbumVideos,AlbumVideosDto>();
        CreateMap<AlbumVideosCreateDto,AlbumVideos>(MemberList.Source);
        CreateMap<AlbumVideosUpdateDto,AlbumVideos>(MemberList.Source);
    }
}
