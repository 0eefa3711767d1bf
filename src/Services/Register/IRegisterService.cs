/*
 * Registration contract over RegisterItem. It adds region, township and customer type list
 * lookups, plus a photo upload taking a file path, member id and token.
 */
using System.Threading.Tasks;
using DranoLia.Models.Register;

namespace DranoLia.Services.Register
{
    public interface IRegisterService : IBaseService<RegisterItem>
    {
        Task<RegionItem> GetAllRegionList();
        Task<TownshipItem> GetTownshipList(object obj);
        Task<CustomerTypeItem> GetCustomerTypeList(object obj);
        Task<RegisterItem> UploadPhoto(string filepath, string memberID, string token);
    }
}
