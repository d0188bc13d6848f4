using System;
using System.Security.Cryptography;
using System.Text;

namespace Infrastructure
{
    /// <summary>
    /// AES (CBC) over Base64 text. The AES key is the SHA-256 of the key string; a random IV leads the
    /// cipher bytes. A null key means the project's own key. Plain .NET only: the level server links this file.
    /// </summary>
    public static class TrixEncryption
    {
        private const string ProjectKey = "crossword-ring-levels-7f3a91";

        public static string Decrypt(string cipherText, string key = null)
        {
            var bytes = Convert.FromBase64String(cipherText);
            using var aes = CreateAes(key);
            return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16)));
        }

        public static string HeaderEncrypt(string plainText, string key)
        {
            using var aes = CreateAes(key);
            var iv = RandomNumberGenerator.GetBytes(16);
            var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv);
            var bytes = new byte[iv.Length + cipher.Length];
            iv.CopyTo(bytes, 0);
            cipher.CopyTo(bytes, iv.Length);
            return Convert.ToBase64String(bytes);
        }

        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ProjectKey));
            return aes;
        }
    }
}
