using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The hero's move by hand: the fight screen's joystick (JoystickImpl) runs the main hero in
    /// the direction it is pushed, and stops it when let go. The first PlayerMove to start hands
    /// the joystick its callbacks; they always move the main hero of the team.
    /// </summary>
    public class PlayerMove : MonoBehaviour
    {
        private IActorObject m_actorObject;
        private bool m_bMoving;

        void Awake()
        {
            m_actorObject = GetComponent<IActorObject>();
        }

        void Start()
        {
            JoystickImpl joystick = FindObjectOfType<JoystickImpl>();
            if (joystick != null)
            {
                joystick.SetCallbackMoveFun(OnJoystickMove);
                joystick.SetCallbackStopFun(OnJoystickStop);
            }
        }

        private static PlayerMove MainPlayerMove
        {
            get
            {
                GameObject player = CoreEntry.gTeamMgr != null ? CoreEntry.gTeamMgr.MainPlayer : null;
                return player != null ? player.GetComponent<PlayerMove>() : null;
            }
        }

        private static bool OnJoystickMove(Vector3 dir)
        {
            PlayerMove move = MainPlayerMove;
            return move != null && move.MoveDir(dir);
        }

        private static void OnJoystickStop()
        {
            PlayerMove move = MainPlayerMove;
            if (move != null)
            {
                move.Stop(true);
            }
        }

        /// <summary>Runs on in the direction (the length does not count); false when the hero may not run now.</summary>
        public bool MoveDir(Vector3 dir)
        {
            dir.y = 0;
            if (m_actorObject == null || dir.sqrMagnitude < 0.000001f)
            {
                return false;
            }
            m_bMoving = m_actorObject.MoveToPos(transform.position + dir.normalized * m_actorObject.GetSpeed() * 0.2f, true);
            return m_bMoving;
        }

        /// <summary>Ends the move by hand; bStand also stops the hero's run.</summary>
        public void Stop(bool bStand)
        {
            if (m_bMoving && bStand && m_actorObject != null)
            {
                m_actorObject.StopMove(true);
            }
            m_bMoving = false;
        }
    }
}
