/*
 * Fetches member notification data by posting a caller-supplied request object through an
 * authenticated HTTP provider and parsing each JSON reply into a model. All calls share one
 * provider, resolved once when the service is constructed. The list call parses with
 * NotificationItem.FromJson, while the detail and count calls use GlobalFunction.ModelConverter.
 */
using DranoLia.Models.Notification;
using DranoLia.Services.HttpClientProvider;
using DranoLia.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DranoLia.Services.Notification
{
    public class NotificationService : INotificationService
    {
        private IHttpClientProvider httpClientProvider;

        public NotificationService()
        {
            // The provider must already be registered with DependencyService when this service is
            // created.
            httpClientProvider = DependencyService.Get<IHttpClientProvider>();

        }

        public Task<IEnumerable<NotificationItem>> GetTaskAsync()
        {
            throw new NotImplementedException();
        }

        public Task<NotificationItem> GetTaskObjAsync()
        {
            throw new NotImplementedException();
        }

        public async Task<NotificationItem> PostTaskObjAsync(dynamic obj)
        {
            // Because obj is dynamic, this call is bound at runtime.
            string responseString = await httpClientProvider.PostDataByAuth("mobile/History/GetMemberNoti", obj);

            return NotificationItem.FromJson(responseString);
        }

        public Task<IEnumerable<NotificationItem>> PostTaskAsync(dynamic obj)
        {
            throw new NotImplementedException();
        }

        public async Task<NotiDetailItem> GetNotiDetailAsync(dynamic obj)
        {
            string responseString = await httpClientProvider.PostDataByAuth("mobile/History/GetMemberNotiDetail", obj);

            return GlobalFunction.ModelConverter<NotiDetailItem>(responseString);
        }

        public async Task<NotificationItem> GetNotiCountAsync(dynamic obj)
        {
            // The count reply is parsed into the same NotificationItem type as the list reply.
            string responseString = await httpClientProvider.PostDataByAuth("mobile/History/GetMemberNotiCount", obj);

            return GlobalFunction.ModelConverter<NotificationItem>(responseString);
        }
    }
}
