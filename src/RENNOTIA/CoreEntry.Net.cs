using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>The connection to the game server.</summary>
        public static NetMgr netMgr;
        private static bool sItemMsgOn;

        static partial void InitNet(GameObject go)
        {
            if (netMgr == null)
            {
                netMgr = AddOnce<NetMgr>(go);
            }
            if (!sItemMsgOn)
            {
                // The bag, card (its wake-up stones' talents), equipment, recharge-back and beauty messages update their managers through these.
                sItemMsgOn = true;
                NetMsgClientWarpper.Instance.ResisterMsg();
                HeroWakeupMgr.Instance.ResisterMsg();
                RechargeBackMgr.Instance.RegisterNetMsg();
                GirlMgr.Instance.ResisterMsg();
            }
        }
    }
}
