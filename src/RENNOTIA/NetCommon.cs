using System.Security.Cryptography;
using System.Text;

namespace RENNOTIA
{
    /// <summary>
    /// Text helpers of the login code.
    /// </summary>
    public class NetCommon
    {
        /// <summary>
        /// The lowercase hex MD5 of the UTF-8 bytes of input; the password goes to the server in
        /// this form.
        /// </summary>
        public static string GetMd5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < data.Length; i++)
                {
                    sb.Append(data[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The text as GBK can hold it: characters that GBK lacks become '?'.
        /// </summary>
        public static string UTF82GBK(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Encoding gbk = Encoding.GetEncoding("GBK");
            return gbk.GetString(gbk.GetBytes(text));
        }
    }
}
