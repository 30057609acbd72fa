/*
 * Routes system messages, message boxes and debug log lines to the UI as EventToUI events. LoadSrv
 * registers this instance on the ModuleServer as GShellMgr, which the static Log goes through, so
 * Log needs LoadSrv to have run first. Newer adds the component to a given GameObject.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class ShellMgr : IModule
    {
        public override bool LoadSrv(IModuleServer IModuleSrv)
        {
            ModuleServer server = (ModuleServer)IModuleSrv;
            server.GShellMgr = this;
            return true;
        }

        public override void InitializeSrv()
        {
        }

        static public IModule Newer(GameObject go)
        {
            IModule ret = go.AddComponent<ShellMgr>();
            return ret;
        }
        /// <summary>
        /// 输出信息.
        /// </summary>
        public void OutputSysMsg(SYSMSG_TYPE type, string text, float delayTimeS = 2, SYSMSG_COLOR textColor = SYSMSG_COLOR.SMC_NORMAL)
        {
            // Enums are sent as ints; the text stays on screen for delayTimeS, 2 seconds by
            // default.
            EventToUI.SetArg(UIEventArg.Arg1, (int)type);
            EventToUI.SetArg(UIEventArg.Arg2, text);
            EventToUI.SetArg(UIEventArg.Arg3, delayTimeS);
            EventToUI.SetArg(UIEventArg.Arg4, (int)textColor);
            EventToUI.SendEvent("EU_SCREENFLYOUTTEXT");
        }
        public void MessageBox(string title, string text, bool bShowCancel, MsgboxCallback okCallbackFunc)
        {
            // A null title or text sends nothing and keeps any earlier callback.
            if (title != null && text != null)
            {
                // Only one callback is held, so a new box replaces the previous box's callback.
                this.m_okCallbackFunc = okCallbackFunc;
                EventToUI.SetArg(UIEventArg.Arg1, title);
                EventToUI.SetArg(UIEventArg.Arg2, text);
                EventToUI.SetArg(UIEventArg.Arg3, bShowCancel);
                EventToUI.SendEvent("EU_SHOWMESSAGEBOX");
            }
        }
        public void CallMsgBoxOkCBFunc()
        {
            // The callback is not cleared after it runs, so calling this again runs it again.
            if (m_okCallbackFunc != null)
            {
                m_okCallbackFunc();
            }
        }
        MsgboxCallback m_okCallbackFunc;


        /// <summary>
        /// 输出调试日志.
        /// </summary>
        public void DebugLog(LOG_TYPE type, string message)
        {
            EventToUI.SetArg(UIEventArg.Arg1, (int)type);
            EventToUI.SetArg(UIEventArg.Arg2, message);
            EventToUI.SendEvent("EU_DEBUGLOGOUT");
        }

        static public void Log(LOG_TYPE type, string message)
        {
            ModuleServer.MS.GShellMgr.DebugLog(type, message);
        }
    }

}
