/*
 * Base for one AI trigger: subclasses decide in Update when to fire and then hand themselves to
 * the attached behavior. CreatAIEventObj reads a behavior config row, picks the trigger subclass
 * from its aitype and the behavior from its betype, wires parent, agent and desc, then calls Init.
 * Cooldown is tracked in fCoolTime and checked through CheckCool.
 */
using UnityEngine;
using Configs;


namespace RENNOTIA
{
	public class AIEventObj 
	{
		public AIBehaviorDesc desc;
        public ActorAgent agent;
        public AIBehaviorObj behaviorObj;
        public AIEvent parent;

        /// <summary>
        /// Seconds left before the trigger may fire again; 0 means ready.
        /// </summary>
        protected float fCoolTime;
        protected float fLastTime;

        public AIBehaviorDesc.AitypeEnum type;
		 public AIEventObj()
		{

		}

        public virtual void Init(AIBehaviorDesc _desc,AIEvent _parent)
		{
            fCoolTime = 0;
            return;

		}

		public virtual void Update(float fElapsed)
		{

		}

		/// <summary>
		/// Counts the cooldown down by fElapsed and reports whether it has run out. Example:
		/// fCoolTime 5 with two calls of 3 seconds gives 2 and false, then -1 clamped to 0 and
		/// true.
		/// </summary>
		public  bool CheckCool(float fElapsed)
		{
            if (fCoolTime != 0)
            {
                fCoolTime -= fElapsed;
                if (fCoolTime <= float.Epsilon)
                {
                    fCoolTime = 0;
                }
            }

            if (fCoolTime != 0)
            {
                return false;
            }
            return true;
		}

        public static AIEventObj CreatAIEventObj(int AIEventObjID, AIEvent _parent)
        {
            //读配置文件
            AIBehaviorDesc desc = CsvLoader.GetRecordAIBehaviorDesc(AIEventObjID);
            if (desc == null)
                return null;


            AIBehaviorDesc.AitypeEnum type = (AIBehaviorDesc.AitypeEnum)desc.aitype;
            AIEventObj evevntObj = null;
            switch (type)
            {
                case AIBehaviorDesc.AitypeEnum.BOOS_AI1:
                    evevntObj= new BossAI1Event();                   
                    break;
               case AIBehaviorDesc.AitypeEnum.PLAYER_AI1:
                    evevntObj = new PlayerAI1Event();
                    break;
                case AIBehaviorDesc.AitypeEnum.MONSTER_AI1:
                    evevntObj = new MonsterAI1Event();
                    break;
                case AIBehaviorDesc.AitypeEnum.BLOOD:
                    evevntObj = new BloodEvent();
                    break;
                case AIBehaviorDesc.AitypeEnum.DIS:
                    evevntObj = new DisEvent();
                    break;
                case AIBehaviorDesc.AitypeEnum.TIME:
                    evevntObj = new TimeEvent();
                    break;
            }

            AIBehaviorObj behaviorObj = AIBehaviorObj.CreatAIBehaviorObj((AIBehaviorDesc.BetypeEnum)desc.betype);


            // Either part missing yields null, so the row is dropped; fields are set before Init
            // because subclass Init reads parent and agent.
            if (evevntObj != null && behaviorObj != null)
            {
                evevntObj.type = type;

                evevntObj.behaviorObj = behaviorObj;
                evevntObj.desc = desc;
                evevntObj.parent = _parent;
                evevntObj.agent = _parent.agent;
                evevntObj.Init(desc,_parent);

                return evevntObj;
            }
            return null;
        }
    }

}
