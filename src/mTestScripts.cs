/*
 * Writes the name of a given GameObject to the log through a public and a private method, and logs
 * the shared static value from the Inspector context menu.
 */
using UnityEngine;

public class mTestScripts : MonoBehaviour {
    private int mPrevateNum;
    public int mTempNum;
    public static int mStaticNum=10;
    public void LuaCallPublic(GameObject go)
    {
        Debug.Log("LuaCallPublic:" + go.name);
    }
    void LuaCallPrivate(GameObject go)
    {
        Debug.Log("LuacallPrivate:" + go.name);
    }
    [ContextMenu("LogData")]
    void LogData()
    {
        Debug.Log(mStaticNum);
    }
}
