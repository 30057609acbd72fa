/*
 * Fetches a URL's text with an HTTP GET and hands the result to a callback on Unity's main thread.
 * GetTextByUrl creates a fresh GameObject carrying this component for each request. The response
 * callback of BeginGetResponse only stores the async result. Update polls for it, ends the
 * request, reads the body, calls the callback and then destroys the object.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System;
using System.Text;


namespace Bundle
{
    /// <summary>
    /// Http请求接口
    /// </summary>
    public class HttpWebRequestGet : MonoBehaviour
    {
        private DownLoadTxtFileCallBack mDownLoadTxtFileCallBack;
        
        public static void GetTextByUrl(string url, DownLoadTxtFileCallBack downLoadTxtFileCallBack)
        {
            HttpWebRequestGet httpObj = new GameObject("HttpObj").AddComponent<HttpWebRequestGet>();
            httpObj.HttpGet(url, downLoadTxtFileCallBack);
        }

        //Get请求
        public void HttpGet(string Url, DownLoadTxtFileCallBack downLoadTxtFileCallBack)
        {
            mDownLoadTxtFileCallBack = downLoadTxtFileCallBack;

            // Because data stays empty, no query string is added and the URL is used as given.
            string data = string.Empty;
            //创建WebRequest对象
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url + ((data == string.Empty) ? "" : "?") + data);
            //设置Method，POST, GET 对应GET请求
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "text/html;charset=UTF-8";
            httpWebRequest.BeginGetResponse(new AsyncCallback(RespCallback), httpWebRequest);
        }

        IAsyncResult AsyncResult;
        void RespCallback(IAsyncResult ar)
        {
            // This may run on a worker thread, so it only records the result and leaves all other
            // work to Update.
            AsyncResult = ar;
        }

        void Update()
        {
            if (AsyncResult != null)
            {
                bool isSuccess = false;
                // On failure the callback still runs, with false and an empty string.
                string downLoadTxt = string.Empty;
                try
                {
                    HttpWebRequest req = (HttpWebRequest)AsyncResult.AsyncState;
                    HttpWebResponse resp = (HttpWebResponse)req.EndGetResponse(AsyncResult);
                    Stream stream = resp.GetResponseStream();
                    // The body is decoded as UTF-8 no matter what the response headers say.
                    StreamReader sr = new StreamReader(stream, System.Text.Encoding.GetEncoding("utf-8"));
                    string txt = sr.ReadToEnd();
                    sr.Close();
                    stream.Close();
                    downLoadTxt = txt;
                    isSuccess = true;
                }
                catch (WebException ex)
                {
                    Debug.LogError(ex.Message);
                    isSuccess = false;
                }
                catch (IOException ex)
                {
                    Debug.LogError(ex.Message);
                    isSuccess = false;
                }
                if (mDownLoadTxtFileCallBack != null)
                {
                    mDownLoadTxtFileCallBack(isSuccess, downLoadTxt);
                }
                // One request uses one GameObject, and that object is destroyed once the callback
                // has run.
                Destroy(this.gameObject);

                AsyncResult = null;
                mDownLoadTxtFileCallBack = null; 
            }
        }
    }

}
