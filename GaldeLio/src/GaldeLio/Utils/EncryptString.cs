/*
 * Encrypt turns UTF-8 text into Base64 ciphertext and Decrypt reverses it. Both build the same
 * cipher in Create, so text decrypts only if it was encrypted with this key and these settings. In
 * ECB mode equal 8-byte blocks encrypt alike and no IV is used. PKCS7 padding adds 1 to 8 bytes,
 * so 5 bytes become one block and 8 bytes become two.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GaldeLio.Utils
{
    /// <summary>
    /// The desktop program's EncryptData(text, true) (TripleDES, hashed key), used for its settings file.
    /// </summary>
    public class EncryptString
    {
        private const string key = "CalroNor.Ltd";

        public string Encrypt(string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            using (TripleDES des = Create())
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public string Decrypt(string data)
        {
            byte[] bytes = Convert.FromBase64String(data);
            using (TripleDES des = Create())
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

        private static TripleDES Create()
        {
            TripleDES des = TripleDES.Create();
            // MD5 yields 16 bytes, which is a valid TripleDES key length.
            using (MD5 md5 = MD5.Create()) des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
