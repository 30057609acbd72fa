/*
 * Checks a server for a newer client build and downloads the install package when one is listed.
 * CheckUpdate reads a JSON manifest from a per-platform update path, compares its version with the
 * local one, and starts DownloadFile. DownloadFile reports progress through a callback and writes
 * the file under the persistent data folder. onDownLoadedFile moves a slider by the count of
 * finished files and loads the main UI once all are counted.
 */
using System.Collections;
using System.IO;
using LitJson;
using RENNOTIA;
using UnityEngine;

public class testUpdate : MonoBehaviour
{
    public UISlider m_slider;

    int m_fileCount;
    int m_downloadedCount;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(CheckUpdate());
    }

    /// <summary>
    /// DownloadFile sends values up to 0.9 while loading and 1.1 once the file is written.
    /// </summary>
    public delegate void DownLoadProgreCB(string fileName, float progress);

    /// <summary>
    /// Any other platform, the editor included, gets only the bare host with no update folder.
    /// </summary>
    public string GetUrlPath()
    {
        string urlPath = "http://192.168.8.88:8080";
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            urlPath += "/update/pc/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            urlPath += "/update/android/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            urlPath += "/update/ios/";
        }
        return urlPath;
    }

    IEnumerator CheckUpdate()
    {
        var tmpDir = Application.persistentDataPath + "/AssetsBundle/";
        if (!Directory.Exists(tmpDir))
        {
            Directory.CreateDirectory(tmpDir);
        }

        string prePath = GetUrlPath();
        var allBoundsPath = prePath + "lifeUpdate.json";
        var w = new WWW(allBoundsPath);
        yield return w;

        System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        StreamReader file = new StreamReader(new MemoryStream(w.bytes), encoding);
        string strDecode = file.ReadToEnd(); //读文件
        // The manifest must hold an integer version, a string log and fileUrl, which is the
        // package name relative to the update folder.
        var jdItems = JsonMapper.ToObject(strDecode);
        int version = (int)jdItems["version"];
        string log = (string) jdItems["log"];
        string fileName = (string)jdItems["fileUrl"];

        int curVersion  = GetVersionCode();
        LogMgr.UnityLog(string.Format("serverVersion:{0}  {1},  log:{2}  fileUrl:{3}", version, curVersion, log, fileName));

        // A download starts only when the server version is strictly higher: local 1 against
        // server 2 downloads, but server 1 does not.
        if (curVersion  < version)
        {
            //版本不符合，下载新版安装包
            var newClientPath = GetUrlPath() + fileName;
            StartCoroutine(DownloadFile(fileName, downloadCB));
        }
        
        yield return true;
    }

    void downloadCB(string fileName, float progress)
    {
       LogMgr.UnityLog(fileName + "   progress:" + progress);
    }

    public IEnumerator DownloadFile(string fileName, DownLoadProgreCB progressCB=null)
    {
        var fileUrl = GetUrlPath() + fileName;
        var dir = Application.persistentDataPath + "/installPack/";
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        
        var des = dir + fileName;
        var fullDir = Path.GetFullPath(dir);
        var fullDes = Path.GetFullPath(des);
        // Both paths are resolved and the target must lie below the folder. This rejects names
        // like "../x" that climb out, and an empty name that resolves to the folder itself.
        if (!fullDes.StartsWith(fullDir, System.StringComparison.Ordinal) || fullDes.Length == fullDir.Length)
        {
            Debug.LogError("invalid file name:" + fileName);
            yield break;
        }
        des = fullDes;

        Debug.Log("des:" + des); 
        Debug.Log("src:" + fileUrl); 
        //开始下载
        WWW www = new WWW(fileUrl);
        float lastProgress = 0;

        //下载进度
        while (!www.isDone)
        {
            // A callback fires only when progress has changed since the last report.
            if (www.progress == lastProgress)
            {
                yield return null;
            }
            else
            {
                lastProgress = www.progress;
                // For example, a raw 0.5 reports 0.45 and a raw 1.0 reports 0.9, so in-flight
                // values stay below the final 1.1.
                var progress = Mathf.Min(www.progress * 0.9f, 0.99f);
                if (progressCB != null)
                {
                    progressCB(fileName, progress);
                }
                yield return new WaitForEndOfFrame();
            }
        }

        //下载完成
        if (string.IsNullOrEmpty(www.error))
        {
            while (!www.isDone)
            {
                yield return null;
            }
            //删除以前生成的文件
            if (File.Exists(des))
            {
                File.Delete(des);
            }
            //文件创建成功并写入
            FileStream fs1 = File.Create(des);
            BinaryWriter bw = new BinaryWriter(fs1);
            bw.Write(www.bytes);
            bw.Flush();
            bw.Close();
            fs1.Close();

            //下载完成
            if (progressCB != null)
            {
                progressCB(fileName, 1.1f);
            }
        }
        //下载失败
        else
        {
            Debug.LogError(www.error);
        }
        yield return true;
    }

    /// <summary>
    /// The local version is fixed at 1, so any manifest version above 1 starts a download.
    /// </summary>
    int GetVersionCode()
    {
        var versionInfo = 1;
        return versionInfo;
    }

    void onDownLoadedFile(string fileName)
    {
        
        m_downloadedCount++;
        
        // The float cast keeps the result fractional, so 3 of 4 files gives 0.75. m_fileCount must
        // be above zero.
        var progress = m_downloadedCount / (float)m_fileCount;
        TweenAttr2.SetAttr fEventOnTweenSetAttr = m_slider.setValue;
        TweenAttr2.Begin(m_slider.gameObject, fEventOnTweenSetAttr, 0.3f, m_slider.value, progress);

        // Rounding is absorbed by testing against 0.9999 instead of 1.
        if (progress > 0.9999)
        {
            CoreEntry.gResLoader.LoadLevel("MainUI", 8f);
        }


    }
}
