/*
 * Returns MD5 hashes as 32-character hex strings. Md5Sum hashes a string and gives lowercase hex,
 * while Md5Buffer hashes raw bytes and gives uppercase hex. Their outputs differ in case, so
 * comparing one against the other needs a case-insensitive check.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Bundle
{
    public class Md5Help
    {
        //计算字符串的md5值
        public static string Md5Sum(string input)
        {
            MD5 md5 = MD5.Create();
            // ASCII encoding turns each non-ASCII character into '?', so different strings can
            // hash to the same value.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }

        public static string Md5Buffer(Byte[] inputBytes)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(inputBytes);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
