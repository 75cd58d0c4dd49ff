/*
 * Encrypts and decrypts strings with AES, carrying ciphertext as Base64. Both directions build
 * their Aes instance through CreateAes. CreateAes derives the key and IV from the same constant
 * passphrase and salt, so Decrypt can reverse any value Encrypt produced, in any later run.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GTFSApp.Utility
{
    /// <summary>
    /// 暗号化ユーティリティクラス（レジストリに格納する値の暗号化・復号）
    /// </summary>
    public static class EncryptUtils
    {
        /// <summary>
        /// 鍵生成用のパスフレーズ
        /// </summary>
        private const string PASS_PHRASE = "GTFSApp.Registry";

        /// <summary>
        /// 鍵生成用のソルト
        /// </summary>
        private static readonly byte[] SALT = Encoding.UTF8.GetBytes("GTFSApp.Salt");

        /// <summary>
        /// 文字列を暗号化する
        /// </summary>
        /// <param name="plainText">平文</param>
        /// <returns>暗号文（Base64）</returns>
        public static string Encrypt(string plainText)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] src = Encoding.UTF8.GetBytes(plainText);
                // Aes.Create defaults to CBC with PKCS7 padding, so the output is padded up to the
                // next multiple of 16 bytes above the input: 5 bytes give 16, and 16 bytes give
                // 32, before Base64.
                return Convert.ToBase64String(encryptor.TransformFinalBlock(src, 0, src.Length));
            }
        }

        /// <summary>
        /// 文字列を復号する
        /// </summary>
        /// <param name="cipherText">暗号文（Base64）</param>
        /// <returns>平文</returns>
        public static string Decrypt(string cipherText)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                // Text that is not valid Base64 throws FormatException here; data that fails the
                // padding check throws CryptographicException from TransformFinalBlock.
                byte[] src = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(src, 0, src.Length));
            }
        }

        /// <summary>
        /// AESを生成する
        /// </summary>
        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            // PBKDF2 with 1000 iterations; changing the passphrase, salt, iteration count or byte
            // counts would make previously stored values unreadable.
            using (var deriveBytes = new Rfc2898DeriveBytes(PASS_PHRASE, SALT, 1000))
            {
                aes.Key = deriveBytes.GetBytes(32);
                // GetBytes continues the same derived stream, so the IV is the 16 bytes after the
                // 32-byte key and differs from it; a 32-byte key selects AES-256.
                aes.IV = deriveBytes.GetBytes(16);
            }
            return aes;
        }
    }
}
