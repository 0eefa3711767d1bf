/*
 * Contract for finding nearby places and fetching one place's details, both returned as
 * NearbyItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.Nearby;

namespace DranoLia.Services.Nearby
{
    public interface INearbyService
    {
        Task<NearbyItem> GetTaskObjAsync();
        Task<NearbyItem> GetDetailedNearBy(string placeid);
    }
}
