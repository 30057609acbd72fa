
/*
 * Sets up the one-versus-one MOBA mode: it reports the MOBA PVP type, the MO function system and
 * the panel shown before entry, and it overwrites the pending enter-scene message's map id before
 * the base entry handling runs.
 */
using Configs;



using UnityEngine;


namespace RENNOTIA
{
    public class Moba1v1Mgr : MobaBaseMgr
    {

        public Moba1v1Mgr()
        {
        }

        //////////////////////////////////////////////////////////////////////////
        // property refer to base class comment
        override public PVP_TYPE GameType
        {
            get { return PVP_TYPE.PVP_TYPE_MOBA; }
        }

        public override MapDesc.FunctionSystemEnum FunctionSystem
        {
            get { return MapDesc.FunctionSystemEnum.MO; }
        }

        //////////////////////////////////////////////////////////////////////////
        public override string PanelNameBeforeEnterGame
        {
            get { return "RealMoba1v1UI"; }
        }

        override public void OnEnterScene()
        {
            // 判断切换战斗是1v1情况
            if (msgEnterScene != null)
            {
                // This runs before base.OnEnterScene so the base reads the overwritten id. It is
                // skipped when no enter-scene message is pending.
                msgEnterScene.mapid = 859;
            }

            base.OnEnterScene();
        }
    }
}
