using System;
using System.Security.Cryptography;
using System.Text;

namespace Dranovex.Mobile.Infrastructure.Security
{
    public interface IEncryptionService
    {
        byte[] Encrypt(string text, string key);

        string Decrypt(byte[] data, string key);
    }

    /// <summary>
    /// AES with a key derived from the given key (the user's PIN) and a random salt and IV, both
    /// kept at the head of the result. Decrypt gives null for no data or a wrong key.
    /// </summary>
    public class EncryptionService : IEncryptionService
    {
        private const int SaltSize = 16;
        private const int Iterations = 10000;

        public byte[] Encrypt(string text, string key)
        {
            var salt = RandomNumberGenerator.GetBytes(SaltSize);
            using var aes = CreateAes(key, salt);
            aes.GenerateIV();
            var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text ?? string.Empty), aes.IV);
            var result = new byte[SaltSize + aes.IV.Length + cipher.Length];
            salt.CopyTo(result, 0);
            aes.IV.CopyTo(result, SaltSize);
            cipher.CopyTo(result, SaltSize + aes.IV.Length);
            return result;
        }

        public string Decrypt(byte[] data, string key)
        {
            if (data == null || data.Length <= SaltSize + 16)
                return null;

            using var aes = CreateAes(key, data.AsSpan(0, SaltSize).ToArray());
            try
            {
                var plain = aes.DecryptCbc(data.AsSpan(SaltSize + 16), data.AsSpan(SaltSize, 16));
                return Encoding.UTF8.GetString(plain);
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        private static Aes CreateAes(string key, byte[] salt)
        {
            var aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(key ?? string.Empty, salt, Iterations, HashAlgorithmName.SHA256, 32);
            return aes;
        }
    }
}
