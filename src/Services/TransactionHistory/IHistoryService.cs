/*
 * Contract with a single POST returning the transaction history as a HistoryItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.TransactionHistory;

namespace DranoLia.Services.TransactionHistory
{
    public interface IHistoryService
    {
        Task<HistoryItem> PostTaskObjAsync(object obj);
    }
}
