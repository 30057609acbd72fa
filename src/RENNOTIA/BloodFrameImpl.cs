/*
 * Looks up the PlayerBloodFrame frame, registers one handler for EU_BLOODDECREASE and
 * EU_BLOODINCREASE, and calls the blood manager's test functions. The handler logs each event's
 * four arguments. It tells the two events apart through EventToUI.sEvent, and the two events carry
 * their string and GameObject arguments in swapped slots.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class BloodFrameImpl : MonoBehaviour
    {

        GameObject PlayerBloodFrame = null;

        void Start()
        {
            // A failed lookup only logs an error, and registration and the test calls still run.
            if (false == FrameManager.FM.QueryFrameWithName("PlayerBloodFrame", out PlayerBloodFrame))
            {
                Debug.LogError("Query PlayerBloodFrame failed");
            }

            // Register Event
            EventToUI.RegisterEvent("EU_BLOODDECREASE", OnEvent);
            EventToUI.RegisterEvent("EU_BLOODINCREASE", OnEvent);

            // test
            ModuleServer.MS.GBloodMgr.functest();
            ModuleServer.MS.GBloodMgr.eventTest(gameObject);
        }

        public void OnEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_BLOODDECREASE") == 0)
            {
                // Decrease arguments come in the order int, float, string, GameObject. The casts
                // require senders to use exactly these types and slots.
                int arg1 = (int)EventToUI.GetArg(UIEventArg.Arg1);
                float arg2 = (float)EventToUI.GetArg(UIEventArg.Arg2);
                string arg3 = (string)EventToUI.GetArg(UIEventArg.Arg3);
                GameObject arg4 = (GameObject)EventToUI.GetArg(UIEventArg.Arg4);

                LogMgr.UnityLog("blood decrease! arg1 : " +
                        arg1.ToString() + ", arg2 : " + arg2.ToString() + ", arg3 : " +
                        arg3.ToString() + ", arg4 : " + arg4.name.ToString());
            }
            else if (EventToUI.sEvent.CompareTo("EU_BLOODINCREASE") == 0)
            {
                int arg1 = (int)EventToUI.GetArg(UIEventArg.Arg1);
                float arg2 = (float)EventToUI.GetArg(UIEventArg.Arg2);
                // Compared with decrease, slots 3 and 4 are swapped here: the GameObject comes
                // first, then the string.
                GameObject arg3 = (GameObject)EventToUI.GetArg(UIEventArg.Arg3);
                string arg4 = (string)EventToUI.GetArg(UIEventArg.Arg4);

                LogMgr.UnityLog("blood increase! arg1 : " +
                        arg1.ToString() + ", arg2 : " + arg2.ToString() + ", arg3 : " +
                        arg3.name.ToString() + ", arg4 : " + arg4.ToString());
            }
        }
    }
}
