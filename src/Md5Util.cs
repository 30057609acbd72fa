using UnityEngine;
using System.IO;
using System.Security.Cryptography;

public class Md5Util  {

    /// <summary>
    /// Reads the whole file into memory. A missing file returns an empty string, and other IO
    /// errors propagate.
    /// </summary>
    public static string GetFileHash(string filePath) {
        try
        {
            FileStream file = new FileStream(filePath, FileMode.Open);
            int len = (int)file.Length;
            byte[] buffer = new byte[len];
            file.Read(buffer, 0, len);
            file.Close();

            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] md5Buffer = md5.ComputeHash(buffer);


            string hash = string.Empty;
            foreach (byte b in md5Buffer)
            {
                hash += System.Convert.ToString(b, 16);
            }
            return hash;
        }
        catch (FileNotFoundException ex) {
            System.Console.WriteLine (ex.Message);
            return string.Empty;
        }
    }
}
