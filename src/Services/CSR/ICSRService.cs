/*
 * Contract for fetching the CSR list as a single CsrItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.CSR;

namespace DranoLia.Services.CSR
{
    public interface ICSRService
    {
        Task<CsrItem> GetTaskObjAsync();
    }
}
