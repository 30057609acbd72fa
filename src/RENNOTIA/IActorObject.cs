using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// The body of an actor on the map (hero, monster, trap ...): it holds the actor's card
    /// attributes and its ActorBase (the fighting part, on the same object), and moves it. Init
    /// binds it to its creature row (resID) and its entity id. A move runs the actor at its
    /// speed in a straight line; the map has no obstacles, so every point can be reached.
    /// </summary>
    public class IActorObject : MonoBehaviour
    {
        public int m_resID;
        /// <summary>The attributes the fight reads; a monster's come from its creature row, a hero's from its card.</summary>
        public BaseAttr CardAttr;
        /// <summary>The light that follows the main hero on a map with day and night; null elsewhere.</summary>
        public GameObject PointLight;

        protected ActorBase m_actorBase;
        protected float m_fSpeed = 5f;
        private float m_fColliderRadius = 0.5f;

        public ActorBase actorBase
        {
            get
            {
                if (m_actorBase == null)
                {
                    m_actorBase = GetComponent<ActorBase>();
                }
                return m_actorBase;
            }
        }

        public int EntityID
        {
            get { return actorBase != null ? actorBase.entityid : 0; }
        }

        /// <summary>
        /// Binds the body to creature resID and entity entityID: makes the attributes when none
        /// were given (CreateAttr), adds the ActorBase when the model has none, and sets it up.
        /// </summary>
        public virtual void Init(int resID, int entityID, string strEnterAction = "", bool isNpc = false)
        {
            m_resID = resID;
            if (CardAttr == null)
            {
                CardAttr = CreateAttr(resID);
            }
            if (actorBase == null)
            {
                m_actorBase = gameObject.AddComponent<ActorBase>();
            }
            if (CardAttr != null)
            {
                SetSpeed(CardAttr.Speed);
            }
            m_actorBase.Init(this, resID, entityID, strEnterAction, isNpc);
        }

        /// <summary>The attributes of a body that was given none: those of its creature row.</summary>
        protected virtual BaseAttr CreateAttr(int resID)
        {
            return CsvLoader.GetRecordCreatureDesc(resID) != null ? new MonsterAttr(resID) : null;
        }

        /// <summary>What the actor is: the kind its creature row's ctype names (a monster when it names no monster kind), an NPC when spawned as one.</summary>
        public virtual ActorType GetActorType(bool isNpc)
        {
            if (isNpc)
            {
                return ActorType.AT_NPC;
            }
            CreatureDesc desc = CsvLoader.GetRecordCreatureDesc(m_resID);
            if (desc != null)
            {
                switch ((ActorType)desc.ctype)
                {
                    case ActorType.AT_BOSS:
                    case ActorType.AT_NPC:
                    case ActorType.AT_MECHANICS:
                    case ActorType.AT_TRAP:
                    case ActorType.AT_NON_ATTACK:
                        return (ActorType)desc.ctype;
                }
            }
            return ActorType.AT_MONSTER;
        }

        /// <summary>Runs to pos (bRun false: walks there at half speed); false when the actor may not move now.</summary>
        public bool MoveToPos(Vector3 pos, bool bRun = true)
        {
            if (actorBase == null)
            {
                return false;
            }
            return actorBase.MoveTo(pos, bRun ? m_fSpeed : m_fSpeed * 0.5f);
        }

        /// <summary>Runs on in a direction (a step of a second at its speed).</summary>
        public void MoveToDir(Vector3 dir)
        {
            MoveToPos(transform.position + dir * m_fSpeed, true);
        }

        public void NavigateTo(Vector3 pos)
        {
            MoveToPos(pos, true);
        }

        public bool CanArrived(Vector3 pos)
        {
            return true;
        }

        public void StopMove(bool bStand)
        {
            if (actorBase != null)
            {
                actorBase.StopMove(bStand);
            }
        }

        /// <summary>Units a second; a speed of 0 or less keeps the last one.</summary>
        public void SetSpeed(float fSpeed)
        {
            if (fSpeed > 0)
            {
                m_fSpeed = fSpeed;
            }
        }

        public float GetSpeed()
        {
            return m_fSpeed;
        }

        /// <summary>How far from its centre the actor can be hit.</summary>
        public float GetColliderRadius()
        {
            return m_fColliderRadius;
        }

        /// <summary>Tints the named material of the model; the placeholder models have no materials, so nothing shows.</summary>
        public void SetMaterialColor(string materialName, string propertyName, Color color)
        {
        }

        public void SetMaterialShader(string materialName, string shaderName, float value)
        {
        }
    }
}
