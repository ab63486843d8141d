using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Ctrip.Mobile.Services.Restful.Common.Security
{
    /// <summary>
    /// A user's ticket: the uid's UTF-8 bytes encrypted with AES-128 in CBC mode under the
    /// EncryptionKey setting, as Base64.
    /// </summary>
    public class AuthenticationTicket
    {
        public string UserId { get; private set; }

        public static string GenerateTicketString(string uid)
        {
            using (AesCryptoServiceProvider aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(uid);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static AuthenticationTicket FromTicketString(string ticket)
        {
            using (AesCryptoServiceProvider aes = CreateAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(ticket);
                byte[] uid = decryptor.TransformFinalBlock(data, 0, data.Length);
                return new AuthenticationTicket { UserId = Encoding.UTF8.GetString(uid) };
            }
        }

        private static AesCryptoServiceProvider CreateAes()
        {
            // The key string is the one GenerateKeyCmd prints: 32 hex characters of IV, then 32 of key.
            string key = ConfigurationManager.AppSettings["EncryptionKey"];
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.Mode = CipherMode.CBC;
            aes.KeySize = 128;
            aes.IV = Convert.FromHexString(key.Substring(0, 32));
            aes.Key = Convert.FromHexString(key.Substring(32, 32));
            return aes;
        }
    }
}
