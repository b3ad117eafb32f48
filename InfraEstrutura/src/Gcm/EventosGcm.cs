/*
 * Delegate signatures for push notification events. Each takes the sender first, followed by the
 * PushSharp channel, the notification, the subscription ids or the exception involved.
 */
using System;
using PushSharp.Core;

namespace InfraEstrutura.Gcm
{
    public delegate void ChannelCreated(object sender, IPushChannel pushChannel);

    public delegate void ChannelDestroyed(object sender);

    public delegate void ChannelException(object sender, IPushChannel pushChannel, Exception error);

    /// <summary>
    /// Receives both the old and the new subscription id, plus the notification that triggered the
    /// change.
    /// </summary>
    public delegate void DeviceSubscriptionChanged(object sender, string oldSubscriptionId, string newSubscriptionId, INotification notification);

    public delegate void DeviceSubscriptionExpired(object sender, string expiredSubscriptionId, DateTime expirationDateUtc, INotification notification);

    public delegate void NotificationFailed(object sender, INotification notification, Exception error);

    public delegate void NotificationSent(object sender, INotification notification);

    /// <summary>
    /// Has the same old/new id shape as DeviceSubscriptionChanged, but without a notification
    /// argument.
    /// </summary>
    public delegate void RegistrationIdsTabletChanged(object sender, string oldSubscriptionId, string newSubscriptionId);

    public delegate void ServiceException(object sender, Exception error);
}
