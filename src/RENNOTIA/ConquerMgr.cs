/*
 * Lazily created singleton holding the conquest team: an ordered list of card IDs and a map from
 * card ID to remaining HP. Its constructor subscribes to team-info events, and each event replaces
 * the list and HP map with the server's members in order. The first three slots form the fighting
 * team and the rest are substitutes. Helpers swap, test and reorder slots, refill HP from card max
 * HP, and drop members below level 20. ConquerMapPanel reads both collections to send the team
 * back to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class ConquerMgr
    {
        /// <summary>
        /// Created on first access to Instance, with no locking.
        /// </summary>
        private static ConquerMgr m_ConquerMgr;
        private List<int> m_CardIdList = new List<int>();
        private Dictionary<int, int> m_TeamHPDict = new Dictionary<int, int>();

        public static ConquerMgr Instance
        {
            get
            {
                if (m_ConquerMgr == null)
                {
                    m_ConquerMgr = new ConquerMgr();
                }
                return m_ConquerMgr;
            }
        }

        private ConquerMgr()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_TEAMINFO, OnConquerTeamInfo);
        }

        private void OnConquerTeamInfo(GameEvent ge, EventParameter parameter)
        {
            if (CommonTools.IsEventMsgNull(parameter))
            {
                return;
            }
            MsgData_sBushidoTeamList members = parameter.msgParameter as MsgData_sBushidoTeamList;
            if (members == null)
            {
                return;
            }
            // A received list replaces the old contents completely, and members.cnt sets how many
            // entries of items are read.
            CardIdList.Clear();
            TeamHPDict.Clear();
            for (int i = 0 ; i < members.cnt ; ++i)
            {
                CardIdList.Add(members.items[i].petuid);
                TeamHPDict.Add(members.items[i].petuid, (int)members.items[i].hp);
            }
        }

        public List<int> CardIdList
        {
            get { return m_CardIdList; }
            set { m_CardIdList = value; }
        }

        public Dictionary<int, int> TeamHPDict
        {
            get { return m_TeamHPDict; }
        }

        public int GetTeamPower()
        {
            int power = 0;
            // Cards that CardMgr cannot find add nothing, and dead members still count toward
            // power.
            for (int i = 0 ; i < CardIdList.Count ; i++)
            {
                PlayerAttr card = CardMgr.Instance.getCard(CardIdList[i]);
                if (card == null)
                {
                    continue;
                }
                power += card.GetPower();
            }
            return power;
        }

        public int GetTeamNumAlive()
        {
            int num = 0;
            for (int i = 0 ; i < CardIdList.Count ; i++)
            {
                // Members without an HP entry count as dead.
                if (TeamHPDict.ContainsKey(CardIdList[i]) && TeamHPDict[CardIdList[i]] > 0)
                {
                    num++;
                }
            }
            return num;
        }

        public void ExchangeTeam(int index1 , int index2)
        {
            // Both indices must be inside the list.
            int t = CardIdList[index1];
            CardIdList[index1] = CardIdList[index2];
            CardIdList[index2] = t;
        }
        public bool InFightTeam(int id)
        {
            // Slots 0 to 2 form the fighting team.
            for (int i = 0; i < CardIdList.Count && i < 3; ++i)
            {
                if (CardIdList[i] == id)
                    return true;
            }
            return false;
        }

        public bool InTibuTeam(int id)
        {
            // Slots from 3 on are substitutes, so with fewer than four members this returns false.
            for (int i = 3; i < CardIdList.Count ; ++i)
            {
                if (CardIdList[i] == id)
                    return true;
            }
            return false;
        }

        public bool InTeam(int id)
        {
            return CardIdList.Contains(id);
        }

        public bool IsDead(int id)
        {
            // A missing HP entry counts as dead, matching GetTeamNumAlive.
            if (!(TeamHPDict.ContainsKey(id)))
                return true;
            return TeamHPDict[id] <= 0;
        }

        public void ResetHP()
        {
            // Every listed card gets its max HP, and getCard must return a card for each ID.
            TeamHPDict.Clear();
            for (int i = 0; i < CardIdList.Count; ++i)
            {
                PlayerAttr player = CardMgr.Instance.getCard(CardIdList[i]);
                TeamHPDict.Add(CardIdList[i],player.MaxHP);
            }
        }

        public void AutoAdjustTeam()
        {
            // Each dead fighting slot swaps with the first living member after it. [A dead, B
            // dead, C, D] becomes [C, B, A, D] at slot 0, then [C, D, A, B] at slot 1. Slot 2
            // finds no living member after it and returns.
            for (int i = 0; i < CardIdList.Count && i < 3; i++)
            {
                if (IsDead(CardIdList[i]))
                {
                    bool flag = false;
                    int k = i + 1;
                    for (; k < CardIdList.Count; k++)
                    {
                        if (!IsDead(CardIdList[k]))
                        {
                            flag = true;
                            break;
                        }
                    }
                    // Stops at the first dead slot that has no living member behind it.
                    if (!flag)
                    {
                        return;
                    }
                    int pppId = CardIdList[i];
                    CardIdList[i] = CardIdList[k];
                    CardIdList[k] = pppId;
                }
            }
        } 

        public bool CheckTeam()
        {
            bool changed = false;
            // Removes cards below level 20 from both collections and keeps cards CardMgr cannot
            // find. The slot-- step keeps the card that shifts into the removed slot from being
            // skipped.
            for (int slot = 0; slot < CardIdList.Count; slot++)
            {
                PlayerAttr card = CardMgr.Instance.getCard(CardIdList[slot]);
                if (card == null)
                {
                    continue;
                }
                if (card.Level < 20)
                {
                    TeamHPDict.Remove(CardIdList[slot]);
                    CardIdList.RemoveAt(slot);
                    slot--;
                    changed = true;
                }

            }
            return changed;
        }
    }

}
