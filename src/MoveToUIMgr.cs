/*
 * Walks the main player to a point and runs a callback once it arrives there. init must be called
 * once to subscribe to the arrival event. MoveTo starts the auto-move and stores the target and
 * callback, and the arrival handler checks the distance before running the callback. Only one
 * callback is held, so a new MoveTo replaces the pending one.
 */
using System;
using UnityEngine;

public class MoveToUIMgr
{
    public delegate void MoveToCallBack();
    static  MoveToUIMgr m_instance;
    Vector3 m_distPos;
    Action  m_cb ; 

    public static  MoveToUIMgr Instance()
    {
        if(m_instance == null)
        {
            m_instance = new MoveToUIMgr();
        }
        return m_instance;
    }

    public void init()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_PLAYER_MOVE_Arrive, onPlayerStopMove);
    }

    public void MoveTo(Vector3 pos, Action cb)
    {
        // If the main player component is disabled, nothing moves and no callback is stored.
        if (!RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.enabled)
        {
            return;    
        }
        RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.setAutoMove();
        
        RENNOTIA.PlayerAutoMove auto = RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.GetComponent<RENNOTIA.PlayerAutoMove>();
        RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.actorBase.FaceTo(pos);
        RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.NavGate = true;

        RENNOTIA.PlayerMove move = auto.gameObject.GetComponent<RENNOTIA.PlayerMove>();

        // Any running manual movement is stopped before the auto-move takes over.
        if (move != null)
        {
            move.Stop(false);
        }

        RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.actorBase.PlayAction("run");
        if (auto != null)
            auto.MovePos(pos);


        m_distPos = pos;
        m_cb = cb;
    }
    void onPlayerStopMove(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter para)
    {
        RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.NavGate = false;
        if(m_cb != null)
        {
            Vector3 playerPos = RENNOTIA.CoreEntry.gTeamMgr.MainPlayerObject.transform.position;
            // The callback runs only within 1 unit of the target: stopping 0.5 off in x and 0.3 in
            // z is about 0.58 away and counts, while stopping 2 short does not. The callback is
            // cleared either way.
            if((m_distPos - playerPos).magnitude < 1)
            {
                m_cb();
            }
        }
        m_cb = null;
    }
}
