/*
 * Checks SimpleMessaging routing, where listeners are matched by message type and optional id, and
 * TrixEncryption round trips with and without a key. Hub is the static Instance, so each hub test
 * unregisters its owners at the end and no listener outlives the test.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using Infrastructure;
using Messaging.Hub.Providers;
using UnityEngine;
using Xunit;

namespace Game.Tests.Rules
{
    public class HubAndCipherTests
    {
        private static SimpleMessaging Hub => SimpleMessaging.Instance;

        [Fact]
        public void MessagesReachOnlyListenersOfTheirTypeAndExactId()
        {
            using var game = new TestGame();
            var got = new List<string>();
            var owner = new object();
            // The four listeners differ only in type or id. Sending an int message with id "x"
            // reaches only the int listener for "x": "X" differs in case, the no-id listener is
            // skipped, and the string listener has the wrong type.
            Hub.Register<int>(owner, m => got.Add("x"), "x");
            Hub.Register<int>(owner, m => got.Add("X"), "X");
            Hub.Register<int>(owner, m => got.Add("no id"));
            Hub.Register<string>(owner, m => got.Add("string x"), "x");

            Hub.SendMessage(new MessageData<int, string> { Command = "c", Message = 1 }, "x");
            Assert.Equal(new[] { "x" }, got);
            got.Clear();
            // With no id, only the listener registered without an id receives the message.
            Hub.SendMessage(new MessageData<int, string> { Command = "c", Message = 1 });
            Assert.Equal(new[] { "no id" }, got);
            Hub.UnRegister<int>(owner);
            Hub.UnRegister<string>(owner);
        }

        [Fact]
        public void UnregisteredAndDestroyedOwnersGetNothing()
        {
            using var game = new TestGame();
            var got = new List<string>();
            var kept = new object();
            var leaving = new object();
            var destroyed = new GameObject("owner");
            Hub.Register<int>(kept, m => got.Add("kept"), "id");
            Hub.Register<int>(leaving, m => got.Add("leaving"), "id");
            // This owner is a GameObject, and after Object.Destroy its listener no longer receives
            // messages even though it was never unregistered.
            Hub.Register<int>(destroyed, m => got.Add("destroyed"), "id");

            Hub.UnRegister<int>(leaving);
            Object.Destroy(destroyed);
            Hub.SendMessage(new MessageData<int, string> { Message = 1 }, "id");
            Assert.Equal(new[] { "kept" }, got);
            Hub.UnRegister<int>(kept);
        }

        [Fact]
        public void EncryptionRoundTripsAndAnotherKeyFails()
        {
            // The plain text contains a Persian word, so the DoesNotContain check shows the cipher
            // text does not carry it as is.
            const string plain = "[{\"Word\":\"بادام\",\"Day\":1}]";
            var cipher = TrixEncryption.HeaderEncrypt(plain, null);
            var keyed = TrixEncryption.HeaderEncrypt(plain, "key");

            Assert.DoesNotContain("بادام", cipher);
            Assert.Equal(plain, TrixEncryption.Decrypt(cipher));
            Assert.Equal(plain, TrixEncryption.Decrypt(keyed, "key"));
            // A wrong or missing key counts as a failure whether Decrypt throws
            // CryptographicException, which TryDecrypt turns into null, or returns different text.
            Assert.NotEqual(plain, TryDecrypt(keyed, null));
            Assert.NotEqual(plain, TryDecrypt(cipher, "key"));
        }

        private static string TryDecrypt(string cipher, string key)
        {
            try
            {
                return TrixEncryption.Decrypt(cipher, key);
            }
            catch (CryptographicException)
            {
                return null;
            }
        }
    }
}
