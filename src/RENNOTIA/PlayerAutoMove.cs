using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Walks a hero to a place on its own (a tap on the map, a task's way): on arrival it calls
    /// ArriveCB and raises GE_PLAYER_MOVE_Arrive. While its agent is off it does not walk.
    /// </summary>
    public class PlayerAutoMove : MonoBehaviour
    {
        public System.Action ArriveCB;

        private bool m_bAgentEnable = true;
        private bool m_bMoving;
        private Vector3 m_vTarget;
        private IActorObject m_actorObject;

        void Awake()
        {
            m_actorObject = GetComponent<IActorObject>();
        }

        public void SetAgentEnable(bool bEnable)
        {
            m_bAgentEnable = bEnable;
            if (!bEnable)
            {
                Stop(false);
            }
        }

        public void MovePos(Vector3 pos)
        {
            if (!m_bAgentEnable || m_actorObject == null)
            {
                return;
            }
            m_vTarget = pos;
            m_bMoving = m_actorObject.MoveToPos(pos, true);
        }

        /// <summary>Stops the walk; bStand also stops the hero's run.</summary>
        public void Stop(bool bStand)
        {
            if (m_bMoving && bStand && m_actorObject != null)
            {
                m_actorObject.StopMove(true);
            }
            m_bMoving = false;
        }

        void Update()
        {
            if (!m_bMoving || m_actorObject == null || m_actorObject.actorBase == null)
            {
                return;
            }
            Vector3 diff = transform.position - m_vTarget;
            diff.y = 0;
            if (diff.sqrMagnitude < 0.01f)
            {
                m_bMoving = false;
                if (ArriveCB != null)
                {
                    ArriveCB();
                }
                EventParameter param = new EventParameter();
                param.goParameter = gameObject;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_PLAYER_MOVE_Arrive, param);
            }
            else if (m_actorObject.actorBase.curActorState != ACTOR_STATE.AS_RUN)
            {
                // Thrown out of the walk (a hit, a skill): it takes the way again when it can.
                m_actorObject.MoveToPos(m_vTarget, true);
            }
        }
    }
}
