/*
 * Holds one registration: its owner, message type, id and handler. ShopBindingViewModel registers
 * under its type name and unregisters by owner.
 */
using System;
using Messaging.Hub.Providers;
using Messaging.Listener.Contracts;

namespace Messaging.Listener.Providers
{
    /// <summary>
    /// One registration kept by SimpleMessaging.
    /// </summary>
    public class SimpleMessageListener<TMessage> : IMessageListener<TMessage>
    {
        public object Listener { get; set; }

        public Type MessageType { get; set; }

        public string MessageId { get; set; }

        public Action<MessageData<TMessage, string>> OnMessageReceived { get; set; }
    }
}
