/*
 * Base for option pages with a shared wait-dialog handshake: ConnectStart shows the wait dialog
 * and arms a 10 second timeout, and ConnectSuccess hides it and cancels that timeout.
 */
using RENNOTIA;
using UnityEngine;
public class OptionItem : MonoBehaviour
{
    public OptionItem() { }
    public virtual void Show() { }
    public virtual void Hide(){ }
    public virtual void ConnectStart(){
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx");
        Invoke("ConnectTimeOut", 10f);
    }
    public virtual void ConnectTimeOut()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        Tips.SetTipsText("获取数据失败", "ConnectTimeOut");
    }
    public virtual void ConnectSuccess()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        CancelInvoke("ConnectTimeOut");
    }
}
