/*
 * Declares a notifier that is started for one dairy and then stopped, raises NotificationReceived
 * with a PlatformNotification kind, and holds system messages that can be checked and marked read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.Services
{
    public enum PlatformNotification
    {
        NotSet,
        NewPackageAvailable,
        SystemMessage
    }

    public interface INotificationService
    {
        event EventHandler<PlatformNotification> NotificationReceived;
        IList<SystemMessage> SystemMessages { get; }
        void Start(DairySummary dairy);
        void Stop();
        Task CheckForSystemMessagesAsync();
        void MarkMessagesAsRead();
    }
}
