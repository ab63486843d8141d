/*
 * Creates a fresh random AES IV and 128-bit key and prints them joined as one uppercase hex
 * string, IV first and key second.
 */
using System;
using System.Linq;
using System.Text;
using Ctrip.Mobile.Services.Restful.Common.Security;
using System.Security.Cryptography;

namespace Ctrip.Mobile.ServiceTool.Cmds
{
    class GenerateKeyCmd : ICmd
    {
        public void Execute()
        {
            Console.WriteLine("key: {0}", GenerateEncryptionKey());
        }

        private static string ByteArrayToString(byte[] input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            StringBuilder sb = new StringBuilder();
            foreach (byte b in input)
            {
                // X2 gives two uppercase hex digits per byte, so 16 bytes become 32 characters.
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        public static string GenerateEncryptionKey()
        {
            StringBuilder key = new StringBuilder();
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.Mode = CipherMode.CBC;
                // Set before GenerateKey so the generated key is 16 bytes.
                aes.KeySize = 128;
                aes.GenerateIV();
                aes.GenerateKey();
                // The IV is 16 bytes, so the result is 64 hex characters: the first 32 are the IV
                // and the last 32 are the key.
                key.Append(ByteArrayToString(aes.IV));
                key.Append(ByteArrayToString(aes.Key));
            }

            return key.ToString();
        }
    }
}
