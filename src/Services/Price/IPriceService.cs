/*
 * Price contract over PriceItem, adding a lookup by keyword id string.
 */
using System.Threading.Tasks;
using DranoLia.Models.Price;

namespace DranoLia.Services.Price
{
    public interface IPriceService : IBaseService<PriceItem>
    {
        Task<PriceItem> GetTaskObjAsyncByID(string keywordId);
    }
}
