/*
 * Sends member profile requests through a shared HTTP provider and turns each JSON reply into a
 * ProfileInfoItem. The fetch and update calls post the same caller-built payload, but to two
 * different endpoints.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoLia.Models.MemberDashboard.Profile;
using DranoLia.Services.HttpClientProvider;
using Xamarin.Forms;

namespace DranoLia.Services.MemberDashboard.Profile
{
    internal class ProfileService:IProfileService
    {
        #region Declaration Part

        private readonly IHttpClientProvider httpClientProvider;

        #endregion

        #region Constructor

        public ProfileService()
        {

            // The provider is resolved from the Xamarin.Forms DependencyService at construction,
            // so it must be registered before this service is created.
            this.httpClientProvider = DependencyService.Get<IHttpClientProvider>();
        }

        #endregion

        #region GET API SERVICE CALL

        public Task<IEnumerable<ProfileInfoItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }

        public Task<ProfileInfoItem> GetTaskObjAsync()
        {
            throw new NotImplementedException();
        }



        #endregion

        #region POST API SERVICE CALL

        public Task<IEnumerable<ProfileInfoItem>> PostTaskAsync(object obj)
        {
            throw new NotImplementedException();
        }

        public async Task<ProfileInfoItem> PostTaskObjAsync(dynamic obj)
        {

            // Because obj is dynamic, this call is bound at run time, and its awaited result is
            // converted to string on assignment.
            string jsonString = await this.httpClientProvider.PostDataByAuth("mobile/MemberRegister/GetMemberList", obj);

            // The raw reply goes straight to ProfileInfoItem.FromJson, so that method alone
            // decides how the response is read.
            return ProfileInfoItem.FromJson(jsonString);
        }

        public async Task<ProfileInfoItem> UpdateTaskObjAsync(dynamic obj)
        {

            // This follows the same flow as PostTaskObjAsync, but posts to the update endpoint.
            string jsonString = await this.httpClientProvider.PostDataByAuth("mobile/MemberRegister/UpdateMemberList", obj);

            return ProfileInfoItem.FromJson(jsonString);
        }

        #endregion
    }
}
