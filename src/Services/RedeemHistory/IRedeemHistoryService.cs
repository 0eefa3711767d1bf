/*
 * Adds nothing to IBaseService beyond fixing its item type to RedeemHistoryItem.
 */
using DranoLia.Models.RedeemHistory;

namespace DranoLia.Services.RedeemHistory
{
    public interface IRedeemHistoryService : IBaseService<RedeemHistoryItem>
    {
    }
}
