/*
 * Shows the configured talk text as a bubble above the AI owner when its event fires, going
 * through the SkillTipsMgr frame.
 */
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class TalkBehavior : AIBehaviorObj
    {
        public override void DoWork( AIEventObj eventObj )
        {
            AIEvent parent = eventObj.parent;
            ///技能配置中 气泡提示需要的对象配置
            GameObject tipsMgr = null;
            // Nothing happens when the text is empty or the SkillTipsMgr frame can't be found.
            if ( !string.IsNullOrEmpty( eventObj.desc.beParStr ) && FrameManager.FM.QueryFrameWithName( "SkillTipsMgr", out tipsMgr ) )
            {
                //开启提示框显示
                if ( !tipsMgr.activeInHierarchy )
                {
                    FrameManager.FM.ShowUIByName( "SkillTipsMgr" );
                }

                Transform target = parent.owner.transform.FindChild("E_top");
                // Without an E_top child no bubble appears, though the frame may already have been
                // opened above.
                if ( target )
                {
                    // Tips already on the owner are removed first, so the new line doesn't stack
                    // on an earlier bubble.
                    SkillTipsMgr.Instance.DelSkillTipsOfTran( parent.owner.transform );

                    SkillTips skilltips = SkillTipsMgr.Instance.GetSkillTips( SkillTipsType.AIEventTalk );
                    skilltips.SetText( eventObj.desc.beParStr, SkillTipsType.AIEventTalk );
                    skilltips.SetOwner( target );
                }
            }
        }
    }
}
