using System;
using System.Security.Cryptography;
using System.Text;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// Encrypts the parameters that the app puts into a web page's address (AES with the app's query key),
    /// so that they can't be read or changed on the way.
    /// </summary>
    public class Encryption
    {
        const string QueryKey = "BriteNoQueryKey";

        public string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(QueryKey));
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Uri.EscapeDataString(Convert.ToBase64String(result));
            }
        }
    }
}
