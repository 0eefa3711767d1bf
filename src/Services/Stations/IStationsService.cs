/*
 * Contract for fetching the station list as a single StationItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.Stations;

namespace DranoLia.Services.Stations
{
    public interface IStationsService
    {
        Task<StationItem> GetTaskObjAsync();
    }
}
