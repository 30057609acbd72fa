// Stand-in for the game server: the guild war's food and bids (the guild buys food with yuanbao, a guild signed up for a
// city bids food for it), the role's saved lineups (the league's teams) and the league's sign-up, answered from the guilds' and roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The guild's food, and what it bid of it for the city it signed up for.</summary>
        public uint food;
        public uint warBid;
    }

    public partial class Actor
    {
        /// <summary>The food exchanges this role made, on the day of its last one.</summary>
        public int forageExchanges;
        public DateTime forageOn;
        /// <summary>The role's saved lineups by team type (7 the league's trial, 8 to 12 its finals ...): three card ids, 0 where empty.</summary>
        public Dictionary<int, int[]> savedTeams = new Dictionary<int, int[]>();
        /// <summary>Whether the role signed up for the league.</summary>
        public bool leagueSigned;
    }

    public partial class Server
    {
        /// <summary>A food exchange (GlobalConfigure's ForageMoney, ForageNum, Foragetoplimit, ForageAwarditem, ForageAwardcnt name the same).</summary>
        private const int ForageMoney = 10, ForageNum = 100, ForageTopLimit = 2, ForageAwardItem = 310, ForageAwardCount = 10;

        /// <summary>The food exchanges the role made today.</summary>
        private static int ForageExchangesToday(Actor a)
        {
            return a.forageOn == DateTime.Today ? a.forageExchanges : 0;
        }

        /// <summary>
        /// Buying food for the role's guild (10,66): num exchanges, each ForageMoney yuanbao for ForageNum food to the guild and
        /// ForageAwardCount of the merit item to the role; sGuildFoodExchangeReuslt (10,59) 0, and the guild's food (10,66);
        /// 1 when the role has no guild, the yuanbao fall short or the day's exchanges would pass the limit.
        /// </summary>
        [Msg(10, 66)]
        private void OnGuildFoodExchange(Session s, Reader r)
        {
            int num = r.I32();
            Guild g = GuildOf(s.actor);
            bool ok = g != null && num > 0 && s.actor.yuanbao >= num * ForageMoney && ForageExchangesToday(s.actor) + num <= ForageTopLimit;
            if (ok)
            {
                s.actor.forageExchanges = ForageExchangesToday(s.actor) + num;
                s.actor.forageOn = DateTime.Today;
                s.actor.yuanbao -= num * ForageMoney;
                SendProps(s, PropYuanbao, s.actor.yuanbao);
                GiveItem(s, ForageAwardItem, num * ForageAwardCount);
                g.food += (uint)(num * ForageNum);
            }
            Send(s, 10, 59, new Writer().U8(ok ? 0 : 1));
            if (ok) SendToMembers(g, 10, 66, new Writer().U32(g.food));
        }

        /// <summary>
        /// A bid of food for the city the role's guild signed up for (10,65): sGuildWarBidResult (10,58) 0 when the role is an
        /// officer of a signed-up guild that holds that food (taken from its food, added to its bid; the guild's food (10,66)),
        /// else 1.
        /// </summary>
        [Msg(10, 65)]
        private void OnGuildWarBid(Session s, Reader r)
        {
            uint num = (uint)r.I32();
            Guild g = GuildOf(s.actor);
            bool ok = g != null && PosOf(g, s.actor) > 0 && mGuildWarSignUps.ContainsKey(g.id) && num > 0 && num <= g.food;
            if (ok)
            {
                g.food -= num;
                g.warBid += num;
            }
            Send(s, 10, 58, new Writer().U8(ok ? 0 : 1));
            if (ok) SendToMembers(g, 10, 66, new Writer().U32(g.food));
        }

        /// <summary>
        /// A lineup's save (16,1): team type, three card ids, power; kept (the power too) when each card is one of the role's (0 empty) and
        /// one is there, then sCreateTeam (16,1) with the team type; nothing is answered to another.
        /// </summary>
        [Msg(16, 1)]
        private void OnTeamSave(Session s, Reader r)
        {
            int type = r.I32();
            int[] ids = { r.I32(), r.I32(), r.I32() };
            int power = r.I32();
            if (s.actor == null || Array.TrueForAll(ids, id => id == 0)) return;
            if (!Array.TrueForAll(ids, id => id == 0 || s.actor.pets.Exists(p => p.petid == id))) return;
            s.actor.savedTeams[type] = ids;
            s.actor.savedTeamPowers[type] = power;
            Send(s, 16, 1, new Writer().I32(type));
        }

        /// <summary>
        /// The league's trial (45,13): sGetLiansaistep1 (45,15): whether the role signed up, group step 1, whether it was drawn
        /// into the last sixteen (Server.League7.cs) and no trial fights reported.
        /// </summary>
        [Msg(45, 13)]
        private void OnLeagueTrialInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 45, 15, new Writer().U8(s.actor.leagueSigned ? 1 : 0).U8(1).U8(LeagueIn16(s.actor)).U16(0));
        }

        /// <summary>The league's sign-up (45,14): taken for a role with a card; the trial's state (45,15) follows.</summary>
        [Msg(45, 14)]
        private void OnLeagueSignIn(Session s, Reader r)
        {
            if (s.actor == null) return;
            if (s.actor.pets.Count > 0) s.actor.leagueSigned = true;
            OnLeagueTrialInfo(s, r);
        }
    }
}
