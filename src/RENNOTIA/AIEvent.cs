/*
 * Holds one actor's set of configured AI trigger events and drives them. CreatAIEvent loads the
 * event config and builds one AIEventObj per nonzero ID in it. Each event writes its pick into
 * nSkillID for the caller to read. Update ticks the non-skill events at most every three seconds,
 * while ChooseSkill ticks every event on demand and restarts that three-second wait.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class AIEvent
    {
        protected AIEventDesc aiEventDesc;

        public ActorAgent agent;
        public ActorBase owner;
        /// <summary>
        /// Last skill ID picked by a skill event; keeps its previous value when an event picks
        /// nothing.
        /// </summary>
        public int nSkillID = 0;

		private float fLastTime;
		private float fLastSkillTime;
		private float fLastUpdateTime = 0;
		private float fUpdateIntervalTime = 3.0f;//3秒刷新选择

        List<AIEventObj> eventlist = new List<AIEventObj>();

        public AIEvent()
        {
        }

        public void Init(ActorAgent _agent)
        {
			fLastTime = Time.time;
			fLastSkillTime = Time.time;
			fLastUpdateTime = 0;

            agent = _agent;
            IActorObject iActorObject = _agent.gameObject.GetComponent<IActorObject>();
            owner = iActorObject.actorBase;
        }

        public void Update()
        {
			// fLastUpdateTime starts at 0, so the first pass happens once game time reaches 3
			// seconds; later passes need 3 seconds since the last Update or ChooseSkill.
			if (fUpdateIntervalTime > Time.time - fLastUpdateTime)
			{
				return;
			}
			fLastUpdateTime = Time.time;

			float fElapsed = Time.time - fLastTime;
			fLastTime = Time.time;
            for (int i = 0; i < eventlist.Count; i++)
            {
                AIEventObj checkObj = eventlist[i];
                // Skill-choosing events are left to ChooseSkill, so their timing follows skill
                // requests rather than this timer.
                if (checkObj.type == AIBehaviorDesc.AitypeEnum.BOOS_AI1 ||
                    checkObj.type == AIBehaviorDesc.AitypeEnum.MONSTER_AI1 ||
                    checkObj.behaviorObj is SkillBehavior)
                {
                    continue;
                }
                checkObj.Update(fElapsed);
            }
        }

        public void ChooseSkill()
        {
            fLastUpdateTime = Time.time;
            float fElapsed = Time.time - fLastTime;
            fLastTime = Time.time;
            // Skill events get the time since the previous ChooseSkill; the others get the time
            // since the previous Update or ChooseSkill, matching their cooldown clocks.
            float fSkillElapsed = Time.time - fLastSkillTime;
            fLastSkillTime = Time.time;
            for (int i = 0; i < eventlist.Count; i++)
            {
                AIEventObj checkObj = eventlist[i];
                bool bSkillTrigger = checkObj.type == AIBehaviorDesc.AitypeEnum.BOOS_AI1 ||
                    checkObj.type == AIBehaviorDesc.AitypeEnum.MONSTER_AI1 ||
                    checkObj.behaviorObj is SkillBehavior;
                checkObj.Update(bSkillTrigger ? fSkillElapsed : fElapsed);
            }
        }



        public static AIEvent CreatAIEvent(int AIEventObjID, ActorAgent _agent)
        {
            AIEventDesc desc = CsvLoader.GetRecordAIEventDesc(AIEventObjID);
            if (desc == null)
                return null;

            AIEvent evObj = new AIEvent();

            evObj.aiEventDesc = desc;
            evObj.agent = _agent;
            evObj.Init(_agent);


            // Zero IDs are empty slots; IDs with no config row or an unknown type come back null
            // and are not added.
            for (int i = 0; i < desc.evParInt.Length; ++i)
            {
                if (evObj.aiEventDesc.evParInt[i] == 0)
                {
                    continue;
                }
                AIEventObj eventObj = AIEventObj.CreatAIEventObj(evObj.aiEventDesc.evParInt[i], evObj);
                if (eventObj != null)
                    evObj.eventlist.Add(eventObj);
            }

            return evObj;
        }
    }

}
