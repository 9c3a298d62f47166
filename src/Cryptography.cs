using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

public class Cryptography
{
    /// <summary>
    /// This encrypts text with AES under the key of the "CryptographyKey" app setting (hashed to
    /// 256 bits). The result is Base64 of a new random IV followed by the cipher text.
    /// </summary>
    public string Encrypt(string text)
    {
        using (Aes aes = Aes.Create())
        using (SHA256 sha = SHA256.Create())
        {
            aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["CryptographyKey"]));
            aes.GenerateIV();
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(result, 0);
            cipher.CopyTo(result, aes.IV.Length);
            return Convert.ToBase64String(result);
        }
    }
}
