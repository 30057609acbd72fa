/*
 * Copies a file in, or deletes it, as Assembly-CSharp.dll in the app's private files folder, and
 * only when running on Android.
 */
using UnityEngine;
using System.IO;

public class DllAssetProcess  {
    public static void CopyDllFile(string filePath)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string dir = GetDllPath();
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // Passing true overwrites any existing copy.
            File.Copy(filePath, dir + "Assembly-CSharp.dll", true);
        }
    }

    public static void DeleteDllFile()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string path = GetDllPath() + "Assembly-CSharp.dll";
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

    }

    private static string GetDllPath()
    {
        string path = Application.dataPath;
        // The package name is the text from "com." up to the first '-'. For example,
        // "/data/app/com.a.b-1/base.apk" gives "com.a.b" and so "/data/data/com.a.b/files/".
        int index1 = path.IndexOf("com.");
        int index2 = path.IndexOf("-");
        string packageName = path.Substring(index1, index2 - index1);
        return "/data/data/" + packageName + "/files/";
    }

}
