/*
 * Draws one round of a league match: the result sprite for each side, the first fielded pet of
 * each team, and a replay button that sends the round and both actor ids through a callback. The
 * replay button ends up visible only when both sides have an actor and each team has a nonzero pet
 * in the round's pet list.
 */
using System;
using UnityEngine;
using Extension;
using RENNOTIA;
using Configs;

public class LeagueBattleItem : MonoBehaviour
{
    public UISprite m_Result1;
    public LeagueBattleHero m_Team1;
    public UISprite m_Result2;
    public LeagueBattleHero m_Team2;
    public Transform m_ReplayBtn;

    /// <summary>
    /// Passed back unchanged by OnClickViewBtn; InitData does not set it.
    /// </summary>
    public int m_RoundID;
    private int actorID1;
    private int actorID2;
    private Action<int, int, int> m_ReplayBtnAction;

    public void InitData(MsgData_LiansaiJuesaifightInfo data, MsgData_LiansaiJuesaiItem info1, MsgData_LiansaiJuesaiItem info2, Action<int, int, int> replayBtnAction = null)
    {
        // Stored before the null check, so a hidden row still keeps the callback it was given.
        m_ReplayBtnAction = replayBtnAction;
        if (data == null) 
        {
            CommonTools.SetRenderActive(transform, false);
            return;
        }
        CommonTools.SetRenderActive(transform, true);
        bool isEmpty1 = info1 == null || info1.actorid == 0;
        bool isEmpty2 = info2 == null || info2.actorid == 0;
        // The button is shown first and each missing side or team hides it again, so it survives
        // only if all four checks pass.
        CommonTools.SetRenderActive(m_ReplayBtn, true);
        // whowin 1 gives side 1 the TXWDH_Font_02 sprite and side 2 TXWDH_Font_01; 2 swaps them;
        // any other value clears both.
        if (data.whowin == 1) 
        {
            m_Result1.spriteName = "TXWDH_Font_02";
            m_Result2.spriteName = "TXWDH_Font_01";
        }
        else if (data.whowin == 2)
        {
            m_Result1.spriteName = "TXWDH_Font_01";
            m_Result2.spriteName = "TXWDH_Font_02";
        }
        else 
        {
            m_Result1.spriteName = string.Empty;
            m_Result2.spriteName = string.Empty;
        }
        if (isEmpty1)
        {
            m_Team1.InitData(null);
            CommonTools.SetRenderActive(m_ReplayBtn, false);
        }
        else 
        {
            // Set only when the side has an actor; otherwise the id from an earlier call is kept.
            actorID1 = (int)info1.actorid;
            int i = 0;
            // Walks the first data.count pets for team 1's first nonzero pet; if the loop runs
            // out, i equals data.count and the slot is emptied.
            for (; i < data.count; ++i)
            {
                if (data.pets[i].teamid == 1 && data.pets[i].petid != 0) 
                {
                    m_Team1.InitData(data.pets[i]);
                    break;
                }
            }
            if (i == data.count)
            {
                CommonTools.SetRenderActive(m_ReplayBtn, false);
                m_Team1.InitData(null);
            }
        }
        if (isEmpty2)
        {
            m_Team2.InitData(null);
            CommonTools.SetRenderActive(m_ReplayBtn, false);
        }
        else
        {
            actorID2 = (int)info2.actorid;
            int i = 0;
            // Same scan as for team 1, matching teamid 2.
            for (; i < data.count; ++i)
            {
                if (data.pets[i].teamid == 2 && data.pets[i].petid != 0)
                {
                    m_Team2.InitData(data.pets[i]);
                    break;
                } 
            }
            if (i == data.count) 
            {
                CommonTools.SetRenderActive(m_ReplayBtn, false);
                m_Team2.InitData(null);
            }
        }
    }

    public void OnClickViewBtn()
    {
        if (m_ReplayBtnAction != null) m_ReplayBtnAction(m_RoundID, actorID1, actorID2);
    }
}
