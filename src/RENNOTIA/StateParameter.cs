using UnityEngine;

namespace RENNOTIA
{
    /// <summary>A request to change an actor's state (ActorBase.RequestChangeState).</summary>
    public class StateParameter
    {
        public ACTOR_STATE state;
        /// <summary>The skill of an attack.</summary>
        public int skillID;
        /// <summary>Who caused the change (the killer of a death).</summary>
        public GameObject hitActor;
    }

    /// <summary>One hit on an actor: the hp it takes (negative: it gains), how it shows, and the damage it comes from.</summary>
    public class BehitParam
    {
        public int hp;
        public DamageDisplayType displayType = DamageDisplayType.DDT_NORMAL;
        public DamageParam damgageInfo;
    }

    /// <summary>A stun: the actor can do nothing for keepTime seconds.</summary>
    public class DizzyParam
    {
        public float keepTime;
    }

    /// <summary>Fear: the actor runs about out of control for keepTime seconds.</summary>
    public class FearParam
    {
        public float keepTime;
        public int iState;
    }

    /// <summary>
    /// A restriction for keepTime seconds: iState holds the LimitControlEffect bits (4 moving, 8
    /// every attack, 32 every skill ...); 0 lifts it. bStopActor also stops the actor where it is.
    /// </summary>
    public class LimitParam
    {
        public float keepTime;
        public bool bStopActor;
        public int iState;
        public int buffid;
    }
}
