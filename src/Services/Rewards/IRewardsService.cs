/*
 * Contract with a single POST that returns a RewardsItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.Rewards;

namespace DranoLia.Services.Rewards
{
    public interface IRewardsService
    {
        Task<RewardsItem> PostTaskObjAsync(object obj);
    }
}
