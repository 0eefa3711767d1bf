/*
 * Profile contract over ProfileInfoItem that adds an update call returning the same reply type.
 */
using System.Threading.Tasks;
using DranoLia.Models.MemberDashboard.Profile;

namespace DranoLia.Services.MemberDashboard.Profile
{
    public interface IProfileService : IBaseService<ProfileInfoItem>
    {
        Task<ProfileInfoItem> UpdateTaskObjAsync(object obj);
    }
}
