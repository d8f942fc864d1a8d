// Stand-in for the maker's Gnerx text cipher, written from how the editor calls it.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Gnerx.Tools.Security
{
    /// <summary>
    /// Password-based text encryption: AES with a key derived by PBKDF2 (Rfc2898DeriveBytes) from the
    /// password and a random salt; the result is Base64 of salt + IV + cipher text.
    /// Null, empty or unreadable input gives "" and nothing throws.
    /// </summary>
    public static class GCrypt
    {
        private const int SaltSize = 16;
        private const int Iterations = 1000;

        public static string EncryptText(string text, string password)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            try
            {
                byte[] salt = new byte[SaltSize];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                    random.GetBytes(salt);
                using (Aes aes = CreateAes(password, salt))
                using (MemoryStream output = new MemoryStream())
                {
                    aes.GenerateIV();
                    output.Write(salt, 0, salt.Length);
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(text);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string DecryptText(string text, string password)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            try
            {
                byte[] data = Convert.FromBase64String(text);
                byte[] salt = new byte[SaltSize];
                Array.Copy(data, salt, SaltSize);
                using (Aes aes = CreateAes(password, salt))
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, SaltSize, iv, 0, iv.Length);
                    aes.IV = iv;
                    int start = SaltSize + iv.Length;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, start, data.Length - start));
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        private static Aes CreateAes(string password, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password ?? string.Empty, salt, Iterations))
                aes.Key = key.GetBytes(32);
            return aes;
        }
    }
}
