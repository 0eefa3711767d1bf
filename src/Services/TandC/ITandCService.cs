/*
 * Contract returning the terms and conditions response body as a raw string.
 */
using System.Threading.Tasks;

namespace DranoLia.Services.TandC
{
    public interface ITandCService
    {
        Task<string> GetTandCAsync();
    }
}
