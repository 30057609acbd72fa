using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// A skill button of the fight screen: a touch casts its skill for the hero it is bound to
    /// (the main hero), through GE_NOTIFY_CAST_SKILL. m_buttonIndex is the button as
    /// SkillComboDesc.bindSkillButtonID numbers it: 1 the normal attack, 2 to 4 the card's big
    /// skills.
    /// </summary>
    public class SkillButtonImpl : MonoBehaviour
    {
        public int m_buttonIndex = 1;

        private GameObject m_player;

        void Start()
        {
            RegisterEvent();
        }

        void OnDestroy()
        {
            UnRegisterEvent();
        }

        void RegisterEvent()
        {
            UIEventListener.Get(gameObject).onClick = OnClickButton;
        }

        public void UnRegisterEvent()
        {
            UIEventListener.Get(gameObject).onClick = null;
        }

        /// <summary>The button now casts for player.</summary>
        public void Bind(GameObject player)
        {
            m_player = player;
        }

        /// <summary>The skill of the button for its hero; 0 when it has none.</summary>
        public int SkillID
        {
            get
            {
                GameObject player = Player;
                ActorBase actorBase = player != null ? player.GetComponent<ActorBase>() : null;
                if (actorBase == null)
                {
                    return 0;
                }
                if (m_buttonIndex <= 1)
                {
                    return actorBase.actorCreatureInfo != null ? actorBase.actorCreatureInfo.normalAttID1 : 0;
                }
                int[] bigSkills = actorBase.CardAttr != null ? actorBase.CardAttr.BigSkillIdArray : null;
                return bigSkills != null && m_buttonIndex - 1 < bigSkills.Length ? bigSkills[m_buttonIndex - 1] : 0;
            }
        }

        private GameObject Player
        {
            get { return m_player != null ? m_player : (CoreEntry.gTeamMgr != null ? CoreEntry.gTeamMgr.MainPlayer : null); }
        }

        void OnClickButton(GameObject go)
        {
            OnClick();
        }

        public void OnClick()
        {
            int skillID = SkillID;
            GameObject player = Player;
            if (skillID <= 0 || player == null)
            {
                return;
            }
            EventParameter parameter = new EventParameter();
            parameter.intParameter = skillID;
            parameter.goParameter = player;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_NOTIFY_CAST_SKILL, parameter);
        }
    }
}
