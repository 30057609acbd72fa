/*
 * Keeps its object alive across scene loads and reads the root URL on wake. It also draws a button
 * that asks the panel manager to show one named panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Bundle;

public class Test : MonoBehaviour
{
    string httpUrl = string.Empty;
    private string GetUrlStr=string.Empty;
    public Test()
    {
    }

    void Awake()
    {

         DontDestroyOnLoad(gameObject);
         httpUrl = BundleCommon.RootUrl;
    }

    void OnGUI()
    {
        if (GUILayout.Button("ShowPanel", GUILayout.Height(100)))
        {
            MainPanelMgr.Instance.ShowPanel("choukaAwardPanel");
        }
    }

    /// <summary>
    /// Requests the root URL and keeps the response text in GetUrlStr.
    /// </summary>
    IEnumerator DownLoadData()
    {
        var url = BundleCommon.RootUrl;
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(www.text);
        GetUrlStr = www.text;
    }
}
