/*
 * Sums the NGUI drag deltas while a press lasts, passes the total to the registered callback on
 * release, then resets it so each gesture starts from zero.
 */
using UnityEngine;

public class DoublePageDragTool : MonoBehaviour
{
    public delegate void DragCallBackDelegate(Vector2 dir);
    DragCallBackDelegate CallBack;
    Vector2 DragDelta = Vector2.zero;

    public void SetDragCompleteCallBack(DragCallBackDelegate callBack)
    {
        CallBack = callBack;
    }
    void OnDrag(Vector2 delta)
    {
        DragDelta += delta;
    }
    void OnPress(bool isPressed)
    {
        if (!isPressed && CallBack != null)
        {
            CallBack(DragDelta);
        }
        DragDelta = Vector2.zero;
    }
}
