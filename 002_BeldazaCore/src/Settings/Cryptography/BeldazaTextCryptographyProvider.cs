using System;
using System.Security.Cryptography;
using System.Text;

namespace Beldaza.Core.Settings.Cryptography
{
    /// <summary>
    /// Encrypts texts kept in the settings file, such as the proxy credentials, with AES and
    /// gives them as Base64. The key and IV come from a fixed passphrase, so one text always
    /// gives the same cipher text and stored values can be compared for changes. An empty text
    /// stays empty.
    /// </summary>
    public class BeldazaTextCryptographyProvider
    {
        private const string PASSPHRASE = "BELDAZA settings";
        private static readonly byte[] SALT = Encoding.UTF8.GetBytes("beldaza.xml");
        private const int ITERATIONS = 1000;

        public string EncryptAES(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return string.Empty;
            }

            using (var aes = CreateAes())
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
            }
        }

        public string DecryptAES(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return string.Empty;
            }

            using (var aes = CreateAes())
            using (var decryptor = aes.CreateDecryptor())
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length));
            }
        }

        private static Aes CreateAes()
        {
            var aes = new AesManaged();
            using (var keyBytes = new Rfc2898DeriveBytes(PASSPHRASE, SALT, ITERATIONS))
            {
                aes.Key = keyBytes.GetBytes(32);
                aes.IV = keyBytes.GetBytes(16);
            }
            return aes;
        }
    }
}
