// Stand-in for PushSharp's push broker (package PushSharp, a client of Google Cloud Messaging, which
// cannot be reached here): each queued notification is kept, in order, as what would have been sent.
// No GCM server answers, so no subscription change is ever reported through
// OnDeviceSubscriptionChanged.
using System;
using System.Collections.Generic;

namespace PushSharp.Core
{
    public class PushBroker
    {
        private readonly List<INotification> _notificacoes = new List<INotification>();

        /// <summary>
        /// Sender, old registration id, new registration id and the notification that revealed it.
        /// </summary>
        public event Action<object, string, string, INotification> OnDeviceSubscriptionChanged;

        public void QueueNotification(INotification notificacao)
        {
            lock (_notificacoes)
                _notificacoes.Add(notificacao);
        }

        /// <summary>
        /// Copy of the notifications queued so far, oldest first.
        /// </summary>
        public IList<INotification> Notificacoes
        {
            get
            {
                lock (_notificacoes)
                    return _notificacoes.ToArray();
            }
        }
    }
}
