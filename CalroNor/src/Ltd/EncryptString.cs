/*
 * Encrypts and decrypts strings with TripleDES and carries the ciphertext as Base64 text. Both
 * directions build the cipher through Create with the same fixed key constant, so a string only
 * decrypts correctly with the same useHashing flag it was encrypted with.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CalroNor.Ltd
{
    public class EncryptString
    {
        private const string key = "CalroNor.Ltd";

        public string EncryptData(string data, bool useHashing)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            using (TripleDES des = Create(useHashing))
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public string DecryptData(string data, bool useHashing)
        {
            byte[] bytes = Convert.FromBase64String(data);
            using (TripleDES des = Create(useHashing))
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

        private static TripleDES Create(bool useHashing)
        {
            TripleDES des = TripleDES.Create();
            byte[] k = Encoding.UTF8.GetBytes(key);
            // With hashing, the key is the 16-byte MD5 digest of the constant. Without it, the
            // constant's 12 UTF-8 bytes are padded with zeros to 24 bytes.
            if (useHashing)
                using (MD5 md5 = MD5.Create()) k = md5.ComputeHash(k);
            else
                Array.Resize(ref k, 24);
            des.Key = k;
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
