/*
 * Contract for saving a member card registration and uploading its photo, each answered with a
 * RegisterItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.Register;

namespace DranoLia.Services.CardRegister
{
    public interface ICardRegisterService
    {
        Task<RegisterItem> SaveMemberCardUser(object obj);
        Task<RegisterItem> MemberCardUserUploadPhoto(string filepath, string memberID, string token);
    }
}
