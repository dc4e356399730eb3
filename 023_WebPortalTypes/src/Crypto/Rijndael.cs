/*
 * Encrypts and decrypts strings with a caller's key string. Encrypt writes salt, IV and cipher
 * text into one buffer, and Decrypt reads them back at the same offsets, so both depend on
 * SaltSize, Iterations and the key length staying in step.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WebPortal.Types.Crypto
{
    /// <summary>
    /// AES (Rijndael with 128-bit blocks) in CBC mode. The 256-bit key is derived from the key
    /// string the caller passes (PBKDF2-SHA1 over a random salt); the result is Base64 of salt, IV
    /// and cipher text.
    /// </summary>
    public static class Rijndael
    {
        /// <summary>
        /// A fresh 16-byte salt is drawn on every call, so encrypting the same text twice gives
        /// different results.
        /// </summary>
        private const int SaltSize = 16;
        private const int Iterations = 10000;

        public static string Encrypt(string plain_, string key_)
        {
            var salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);

            using (var aes = MakeAes(key_, salt))
            using (var ms = new MemoryStream())
            {
                // The IV is 16 bytes, since AES blocks are 128 bits.
                aes.GenerateIV();
                ms.Write(salt, 0, salt.Length);
                ms.Write(aes.IV, 0, aes.IV.Length);
                // The CryptoStream must be disposed before ms.ToArray so the final padded block is
                // flushed. An empty plain text still yields one 16-byte block, making 48 bytes in
                // all, or 64 Base64 characters.
                using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(plain_ ?? string.Empty);
                    cs.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string cipher_, string key_)
        {
            // Input shorter than 16 bytes makes the salt copy throw.
            var all = Convert.FromBase64String(cipher_);
            var salt = new byte[SaltSize];
            Array.Copy(all, salt, SaltSize);

            using (var aes = MakeAes(key_, salt))
            {
                // BlockSize is 128 bits, so the IV is the 16 bytes after the salt, and the cipher
                // text starts at offset 32.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(all, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                var offset = SaltSize + iv.Length;
                using (var dec = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(all, offset, all.Length - offset));
            }
        }

        private static Aes MakeAes(string key_, byte[] salt_)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var kdf = new Rfc2898DeriveBytes(key_, salt_, Iterations))
                aes.Key = kdf.GetBytes(32);
            return aes;
        }
    }
}
