/*
 * Notification contract over NotificationItem. It adds a detail lookup answered by NotiDetailItem
 * and a count query that reuses NotificationItem.
 */
using System.Threading.Tasks;
using DranoLia.Models.Notification;

namespace DranoLia.Services.Notification
{
    public interface INotificationService : IBaseService<NotificationItem>
    {
        Task<NotiDetailItem> GetNotiDetailAsync(object obj);
        Task<NotificationItem> GetNotiCountAsync(object obj);
    }
}
