/*
 * Holds the latest fetched notifications so services and pages share one list.
 */
using System.Collections.Generic;

namespace ElviNex.Services
{
    public class InternalNotificationService
    {
        public List<NotificationItem> Notifications { get; set; } = new();
    }
}
