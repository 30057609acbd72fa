/*
 * Downloads a text file and passes it to a callback. Constructing the object starts the coroutine
 * on MonoInstance, which waits for the request, logs any error and reports a success flag with the
 * text.
 */
using System.Collections;
using UnityEngine;
namespace Bundle
{
    public class DownLoadTextWWWFile
    {
        string mUrl;
        DownLoadTxtFileCallBack mDownLoadTxtFileCallBack;
        DownLoadBundleFileProgressCallBack mProgressCallBack;
        public DownLoadTextWWWFile(string url, DownLoadTxtFileCallBack callBack, DownLoadBundleFileProgressCallBack progressCallBack)
        {
            mUrl = url;
            mDownLoadTxtFileCallBack = callBack;
            mProgressCallBack = progressCallBack;
            MonoInstance.Instance.StartCoroutine(DownLoadFile());
        }
        public IEnumerator DownLoadFile()
        {
            // A random number from 11 to 999998 is added as a query string, so each request uses a
            // different URL.
            using (WWW www = new WWW(mUrl + "?" + UnityEngine.Random.Range(11, 999999)))
            {
                yield return www;
                bool isSucess = string.IsNullOrEmpty(www.error);
                if (!isSucess)
                {
                    Debug.LogWarning(www.error);
                }
                if (mDownLoadTxtFileCallBack != null)
                {
                    // On failure the callback gets an empty string, not the response text.
                    mDownLoadTxtFileCallBack(isSucess, isSucess == false ? string.Empty : www.text);
                }
            }
        }
    }
}
