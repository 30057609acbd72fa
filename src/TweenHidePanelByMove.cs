/*
 * Fades the panel out and turns off the effect objects while the joystick is held, then restores
 * both on release; the listeners last from Awake to OnDestroy.
 */
using UnityEngine;
using RENNOTIA;

public class TweenHidePanelByMove : MonoBehaviour {
    public UIPanel mUIPanel;
    public GameObject[] EffectGroup;

    void Awake()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_JOYSTICK_DOWN, OnKeyDown);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_JOYSTICK_UP, OnKeyUp);
    }

    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_JOYSTICK_DOWN, OnKeyDown);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_JOYSTICK_UP, OnKeyUp);
    }

    void OnKeyUp(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter eparame)
    {
        TweenSetRenderActive(true);
    }

    void OnKeyDown(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter eparame)
    {
        TweenSetRenderActive(false);
    }

    private void TweenSetRenderActive(bool flag)
    {
        // The alpha fades to 0 or 1 over 0.3 s, while the effect objects switch at once.
        TweenAlpha.Begin(mUIPanel.gameObject, 0.3f, flag ? 1 : 0);

        CommonTools.ApplyAllItem(EffectGroup, (GameObject C) =>
        {
            C.gameObject.SetActive(flag);
        });
    }

}
