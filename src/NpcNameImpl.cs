/*
 * Three seconds after Start, creates a name label on this object from NpcName, so NpcName must be
 * set before then.
 */
using UnityEngine;
using RENNOTIA;

public class NpcNameImpl : MonoBehaviour
{
    private string m_npcName=string.Empty;
    public string NpcName
    {
        get { return m_npcName; }
        set { m_npcName = value; }
    }

    void Start()
    {
        Invoke("delayShowNpcName", 3);   //加延迟为等待客户端的加载
    }

    void delayShowNpcName()
    {
        PlayerNameImpl.Create(gameObject, NpcName, 0);
    }
}
