/*
 * Posts the given object with the stored bearer token to the History SaveRedeem endpoint and
 * parses the reply with RewardsItem.FromJson. Unlike CardRegisterService, no try/catch surrounds
 * the call. The HTTP provider is resolved once in the constructor.
 */
using System.Threading.Tasks;
using DranoLia.Models.Rewards;
using DranoLia.Services.HttpClientProvider;
using Xamarin.Forms;

namespace DranoLia.Services.Rewards
{
    internal class RewardsService : IRewardsService
    {
        private IHttpClientProvider httpClientProvider;

        public RewardsService()
        {
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        public async Task<RewardsItem> PostTaskObjAsync(object obj)
        {
            string modelJson = await httpClientProvider.PostDataByAuth("mobile/History/SaveRedeem", obj);

            return RewardsItem.FromJson(modelJson);
        }
    }
}
