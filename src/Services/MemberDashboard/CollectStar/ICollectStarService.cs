/*
 * Adds nothing to IBaseService beyond fixing its item type to RedeemItem.
 */
using DranoLia.Models.MemberDashboard;

namespace DranoLia.Services.MemberDashboard.CollectStar
{
    public interface ICollectStarService : IBaseService<RedeemItem>
    {
    }
}
