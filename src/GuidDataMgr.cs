/*
 * Logs a panel name, wraps it in a MsgData_Guide and fires it as a GE_Guide_Wnd_Show event through
 * the global event manager.
 */
using UnityEngine;

public class GuidDataMgr
{
	public static void SendMsgToGuideMgr(string paneName)
    {
		RENNOTIA.LogMgr.UnityLog(paneName);
		RENNOTIA.EventParameter eventPara = new RENNOTIA.EventParameter();
		MsgData_Guide msg = new MsgData_Guide();
		msg.PanelName = paneName;
		eventPara.msgParameter = msg;
		RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_Guide_Wnd_Show, eventPara);
		
    }
} 
