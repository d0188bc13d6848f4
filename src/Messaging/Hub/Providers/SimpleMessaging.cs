/*
 * A single shared instance routes typed messages to callbacks that owner objects register.
 * Register wraps each callback in a SimpleMessageListener tagged with the message type and an
 * optional id, and appends it to one shared list. SendMessage walks a snapshot of that list and
 * calls the callbacks whose type and id match. UnRegister removes all of an owner's listeners for
 * one message type.
 */
using System;
using System.Collections.Generic;
using Messaging.Hub.Contracts;
using Messaging.Listener.Contracts;
using Messaging.Listener.Providers;
using UnityEngine;
using Object = System.Object;

namespace Messaging.Hub.Providers
{
    /// <summary>
    /// The constructor is private, so Instance is the only way to get an object. Instance creates
    /// it lazily on first access.
    /// </summary>
    public class SimpleMessaging
    {
        #region Fields

        /// <summary>
        /// Lista zarejstrowanych listenerow.
        /// </summary>
        private readonly List<Object> _listeners;

        /// <summary>
        /// Instancja Singletona programu.
        /// </summary>
        private static SimpleMessaging _instance;

        #endregion

        #region Constructor

        /// <summary>
        /// Prywatny konstruktor.
        /// </summary>
        private SimpleMessaging()
        {
            // For a new instance the readonly list is still null here, so this check always
            // creates it.
            if (_listeners == null)
                _listeners = new List<Object>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Zwraca istniejaca instancje Singletona lub nowa jezeli nie istneje.
        /// </summary>
        public static SimpleMessaging Instance => _instance ?? (_instance = new SimpleMessaging());

        #endregion

        #region IMessaging

        /// <summary>
        /// Wysyla wiadomosc do wszystkich zarejstrowanych listenerow.
        /// </summary>
        /// <param name="message">Tresc wiadomosci.</param>
        public void SendMessage<TMessage>(MessageData<TMessage, string> message)
        {
            // Callbacks may call Register or UnRegister while messages are being delivered.
            // Iterating a copy keeps those changes from modifying the list being enumerated, which
            // would throw InvalidOperationException.
            List<Object> listenersCopy = new List<Object>(_listeners);

            foreach (Object item in listenersCopy)
            {
                // The cast skips listeners registered for a different TMessage, because their
                // generic type does not match.
                IMessageListener<TMessage> messageListener = item as IMessageListener<TMessage>;

                if (messageListener == null)
                    continue;

                if (messageListener.ToString().ToLower() == "null")
                    continue;

                // Listener is typed as object, so this is a plain reference check. The string
                // check below also skips owners whose ToString reports "null".
                if (messageListener.Listener == null)
                    continue;

                if (messageListener.Listener.ToString().ToLower() == "null")
                    continue;

                // This overload reaches only listeners whose MessageId is null or empty. A
                // listener registered with the id "Score" is skipped here.
                if (messageListener.MessageType == typeof(TMessage) && string.IsNullOrEmpty(messageListener.MessageId))
                    messageListener.OnMessageReceived((message));
            }
        }

        /// <summary>
        /// Wysyla wiadomosc do wszystkich zarejstrowanych listenerow.
        /// </summary>
        /// <param name="message">Tresc wiadomosci.</param>
        /// <param name="messageId">Identyfikator wiadomosci.</param>
        public void SendMessage<TMessage>(MessageData<TMessage, string> message, string messageId)
        {
            List<Object> listenersCopy = new List<Object>(_listeners);

            foreach (Object item in listenersCopy)
            {
                IMessageListener<TMessage> messageListener = item as IMessageListener<TMessage>;

                if (messageListener == null)
                    continue;

                if (messageListener.ToString().ToLower() == "null")
                    continue;

                if (messageListener.Listener == null)
                    continue;

                if (messageListener.Listener.ToString().ToLower() == "null")
                    continue;

                // This is an exact string comparison. A null messageId matches listeners
                // registered without an id, but not listeners registered with "".
                if (messageListener.MessageType == typeof(TMessage) && messageListener.MessageId == messageId)
                    messageListener.OnMessageReceived((message));
            }
        }

        /// <summary>
        /// Rejestruje obiekt odbierajacy wiadomosci.
        /// </summary>
        /// <param name="owner">Wlasciciel rejestrowany w messaging.</param>
        /// <param name="messageReceived">Wywolanie po otrzymaniu wiadomosci.</param>
        public void Register<TMessage>(Object owner, Action<MessageData<TMessage, string>> messageReceived)
        {
            // Duplicates are not checked. Registering the same owner twice delivers each message
            // twice.
            _listeners.Add(new SimpleMessageListener<TMessage>
            {
                Listener = owner,
                MessageType = typeof(TMessage),
                OnMessageReceived = messageReceived
            });
        }

        /// <summary>
        /// Rejestruje obiekt odbierajacy wiadomosci.
        /// </summary>
        /// <param name="owner">Wlasciciel rejestrowany w messaging.</param>
        /// <param name="messageReceived">Wywolanie po otrzymaniu wiadomosci.</param>
        /// <param name="messageId">Identyfikator wiadomosci.</param>
        public void Register<TMessage>(Object owner, Action<MessageData<TMessage, string>> messageReceived, string messageId)
        {
            // If messageId is null or empty, this listener is also reached by the id-less
            // SendMessage.
            _listeners.Add(new SimpleMessageListener<TMessage>
            {
                Listener = owner,
                MessageType = typeof(TMessage),
                OnMessageReceived = messageReceived,
                MessageId = messageId
            });
        }

        /// <summary>
        /// Wyrejstrowuje obiekt.
        /// </summary>
        /// <param name="owner">Wlasciciel wyrejestrowywany w messaging.</param>
        public void UnRegister<TMessage>(Object owner)
        {
            // Matches are collected first and removed afterwards, because removing from _listeners
            // inside the foreach would throw.
            List<IMessageListener<TMessage>> targetListeners = new List<IMessageListener<TMessage>>();

            foreach (object item in _listeners)
            {
                IMessageListener<TMessage> messageListener = item as IMessageListener<TMessage>;

                if (messageListener == null)
                    continue;

                // Owners are compared by reference. Every listener of this type for the owner is
                // removed, whatever its MessageId.
                if (messageListener.MessageType == typeof(TMessage) && messageListener.Listener == owner)
                    targetListeners.Add(messageListener);
            }

            targetListeners.ForEach(l => { _listeners.Remove(l); });
        }

        #endregion
    }
}
