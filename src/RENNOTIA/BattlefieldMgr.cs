/*
 * Holds shared battlefield state in one lazily created instance: the viewed actor's data, a robot
 * config, a real-player flag and a point total. Point changes go through AjustBattlefieldPoints,
 * which keeps the total within range and pushes it to the UI as an event.
 */
using Configs;

namespace RENNOTIA
{
    public class BattlefieldMgr
    {
        private static BattlefieldMgr mInstance = null;

        public static BattlefieldMgr Instance
        {
            get
            {
                // The instance is created on the first read of Instance and reused afterwards.
                if(mInstance == null)
                {
                    mInstance = new BattlefieldMgr();
                }
                return mInstance;
            }
        }

        MsgData_sActorViewActorData m_ViewActorData = null;
        public MsgData_sActorViewActorData ViewActorData
        {
            get { return m_ViewActorData; }
            set { m_ViewActorData = value; }
        }
        Configs.robot m_RobotPlayerDesc = null;
        public Configs.robot RobotPlayerDesc
        {
            get { return m_RobotPlayerDesc; }
            set { m_RobotPlayerDesc = value; }
        }
        bool m_IsRealPlayer;
        public bool IsRealPlayer
        {
            get { return m_IsRealPlayer; }
            set { m_IsRealPlayer = value; }
        }

        int m_BattlefieldPoints;

        public int BattlefieldPoints
        {
            get { return m_BattlefieldPoints; }
            set { m_BattlefieldPoints = value; }
        }

        /// <summary>
        /// Adds p, which may be negative, then clamps the total to 0..50, so 45 + 10 gives 50 and 3
        /// - 5 gives 0. The clamped value is set as Arg1 before EU_BF_POINTS is sent, so listeners
        /// read the new total.
        /// </summary>
        public void AjustBattlefieldPoints(int p)
        {
            m_BattlefieldPoints += p;
            if (m_BattlefieldPoints > 50)
            {
                m_BattlefieldPoints = 50;
            }
            if (m_BattlefieldPoints < 0)
            {
                m_BattlefieldPoints = 0;
            }
            EventToUI.SetArg(UIEventArg.Arg1, (float)m_BattlefieldPoints);
            EventToUI.SendEvent("EU_BF_POINTS");
        }
    }
} //namespace
