/*
 * Pending item contract over PendingItem that adds an update call returning the same type.
 */
using System.Threading.Tasks;
using DranoLia.Models.OpportunityList.Pending;

namespace DranoLia.Services.OpportunityList.Pending
{
    public interface IPendingService : IBaseService<PendingItem>
    {
        Task<PendingItem> UpdateItem(object obj);
    }
}
