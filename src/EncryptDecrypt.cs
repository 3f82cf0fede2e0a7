using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PockeTally
{
    /// <summary>
    /// Keeps the preference values (password, protection choice, attempts) unreadable in the
    /// preferences file: AES with the app's own key, a new IV each time, as Base64 text.
    /// </summary>
    public class EncryptDecrypt
    {
        static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("PockeTally.Main"));

        public string EncryptWithByteArray(string inputString)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(inputString), aes.IV);
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        /// <summary>
        /// An empty value, as read where nothing is stored, gives "".
        /// </summary>
        public string DecryptWithByteArray(string inputString)
        {
            if (inputString == "")
            {
                return "";
            }
            byte[] data = Convert.FromBase64String(inputString);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.Skip(16).ToArray(), data.Take(16).ToArray()));
            }
        }
    }
}
