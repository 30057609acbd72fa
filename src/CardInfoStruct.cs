/*
 * Carries one card's attributes, ownership flag, slot index, display scale and optional NGUI input
 * handlers into CardTeamItem.Init.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class CardInfoStruct
{
    public BaseAttr cardAttr;
    public bool hasCard;
    public int index;
    public float scale;
    public UIEventListener.VoidDelegate onClick;
    public UIEventListener.BoolDelegate onPress;
    public UIEventListener.VectorDelegate onDrag;
    public UIEventListener.ObjectDelegate onDrop;
    public UIEventListener.VoidDelegate onLongPress;
}
