/*
 * Member dashboard contract over MemberItem. It adds a profile image lookup, point expiry
 * retrieval and posting a contact message answered by MessageItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.Contact;
using DranoLia.Models.MemberDashboard;

namespace DranoLia.Services.MemberDashboard
{
    public interface IMemberService : IBaseService<MemberItem>
    {
        Task<ProfileItem> GetProfileImage(object strFileName);
        Task<MemberItem> GetPointExpiryAsync(object obj);
        Task<MessageItem> PostMessage(object obj);
    }
}
