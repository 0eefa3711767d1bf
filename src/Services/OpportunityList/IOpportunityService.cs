/*
 * Adds nothing to IBaseService beyond fixing its item type to OpportunityItem.
 */
using DranoLia.Models.OpportunityList;

namespace DranoLia.Services.OpportunityList
{
    public interface IOpportunityService : IBaseService<OpportunityItem>
    {
    }
}
