// Stand-in for the game server: the recruiting stage (点将台, activity type 2 of the schedule): its data (sPointSetCfg), the
// role's points, free draws, draws for tokens, the points' milestone awards and the featured cards' star-up packs, answered
// from the schedule and the roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The recruiting stage: the activity the points are of, the points, the milestones taken (bit kedu-1), the packs bought (bit index-1) of each side, when each side's next free draw comes.</summary>
        public int stageActivity, stageScore, stageTaken;
        public int[] stagePacks = new int[2];
        public DateTime[] stageFree = new DateTime[2];
    }

    public partial class Server
    {
        private const int StageActivityType = 2, StageToken = 192, StageFreeCd = 86400;

        /// <summary>The two featured cards: number, card, quality (1 purple, 2 orange, 3 red), the item a draw gives.</summary>
        private static readonly int[][] StageCards = { new[] { 1, 101, 1, 801 }, new[] { 2, 102, 2, 801 } };

        /// <summary>Each card's star-up packs, a star each from the first: Libao id, yuanbao.</summary>
        private static readonly int[][] StagePacks = { new[] { 1, 10 }, new[] { 2, 20 }, new[] { 3, 30 } };

        /// <summary>The Libao rows' items (Resources/Config/Libao.txt): id, then item, count pairs.</summary>
        private static readonly int[][] StageLibao = { new[] { 1, 301, 2 }, new[] { 2, 1401, 1 }, new[] { 3, 801, 10, 301, 5 } };

        /// <summary>The four milestones: points, the tokens a draw costs by quality (purple, orange, red), the points a draw gives by quality, item, count, kedu.</summary>
        private static readonly int[][] StageMilestones =
        {
            new[] { 20, 1, 2, 3, 10, 15, 20, 301, 2, 1 }, new[] { 50, 2, 3, 4, 10, 15, 20, 302, 3, 2 },
            new[] { 100, 2, 3, 4, 10, 15, 20, 1401, 1, 3 }, new[] { 200, 3, 4, 5, 10, 15, 20, 801, 5, 4 },
        };

        /// <summary>sPointSetCfg (48,50), the recruiting stage's data of a scheduled activity: the two cards (id, activity, number, card, quality, free cd, draw item, packs), the milestones.</summary>
        private void SendStageData(Session s, ScheduledActivity a)
        {
            Writer w = new Writer().U16(StageCards.Length).U16(StageMilestones.Length);
            foreach (int[] c in StageCards)
            {
                w.U32((uint)c[0]).U32((uint)a.id).U32((uint)c[0]).U32((uint)c[1]).U32((uint)c[2]).U32(StageFreeCd).U32((uint)c[3]).U8(StagePacks.Length);
                foreach (int[] p in StagePacks) w.U32((uint)p[0]).U32((uint)p[1]);
            }
            for (int i = 0; i < StageMilestones.Length; i++)
            {
                w.U32((uint)i + 1).U32((uint)a.id);
                foreach (int v in StageMilestones[i]) w.U32((uint)v);
            }
            Send(s, 48, 50, w);
        }

        /// <summary>The role's state of the running recruiting stage (a new one starts from none), or null when none runs.</summary>
        private ScheduledActivity StageOf(Actor actor)
        {
            ScheduledActivity a = RunningActivity(StageActivityType);
            if (a == null || actor.stageActivity == a.id) return a;
            actor.stageActivity = a.id;
            actor.stageScore = actor.stageTaken = 0;
            actor.stagePacks = new int[2];
            actor.stageFree = new DateTime[2];
            return a;
        }

        /// <summary>The milestone whose draws count now: the first the points have not passed, else the last.</summary>
        private static int[] StageTier(int score)
        {
            return Array.Find(StageMilestones, m => score <= m[0]) ?? StageMilestones[StageMilestones.Length - 1];
        }

        /// <summary>cDianJiangTaiInfo (48,26); sDianJiangTaiInfo (48,26): each side's seconds to its free draw, the points, the milestones taken, each side's packs bought.</summary>
        [Msg(48, 26)]
        private void OnStageInfo(Session s, Reader r)
        {
            StageOf(s.actor);
            Writer w = new Writer();
            foreach (DateTime t in s.actor.stageFree) w.U32((uint)Math.Max(0, (int)(t - DateTime.UtcNow).TotalSeconds));
            Send(s, 48, 26, w.U32((uint)s.actor.stageScore).U8(s.actor.stageTaken).U8(s.actor.stagePacks[0]).U8(s.actor.stagePacks[1]));
        }

        /// <summary>
        /// cDianJiangReq (48,27): a card's number. While the stage runs, a side whose free draw has come draws free (the next
        /// one a day later), else for the tokens its quality costs at the points' milestone; a draw gives the points of its
        /// quality and the card's item to the bag. sDianJiangRet (48,27): 0, else 1 (not running, no such card, short of tokens).
        /// </summary>
        [Msg(48, 27)]
        private void OnStageDraw(Session s, Reader r)
        {
            int number = r.U8();
            ScheduledActivity a = StageOf(s.actor);
            int[] card = Array.Find(StageCards, c => c[0] == number), tier = StageTier(s.actor.stageScore);
            Item tokens = ItemsOf(s.actor).Find(x => x.itemid == StageToken);
            bool free = card != null && DateTime.UtcNow >= s.actor.stageFree[number - 1];
            if (a == null || card == null || (!free && (tokens == null || tokens.count < tier[card[2]])))
            {
                Send(s, 48, 27, new Writer().U8(1));
                return;
            }
            if (free) s.actor.stageFree[number - 1] = DateTime.UtcNow.AddSeconds(StageFreeCd);
            else TakeItem(s, tokens, tier[card[2]]);
            s.actor.stageScore += tier[3 + card[2]];
            GiveItem(s, card[3], 1);
            Send(s, 48, 27, new Writer().U8(0));
        }

        /// <summary>
        /// cGetProgressRewardReq (48,28): a milestone's kedu. When the points reach it and it is not taken, its item goes to the
        /// bag: sGetProgressRewardRet (48,28) 0, item, count; else 1.
        /// </summary>
        [Msg(48, 28)]
        private void OnStageMilestone(Session s, Reader r)
        {
            int kedu = r.U8();
            StageOf(s.actor);
            int[] m = Array.Find(StageMilestones, x => x[9] == kedu);
            if (m == null || s.actor.stageScore < m[0] || (s.actor.stageTaken & (1 << (kedu - 1))) != 0)
            {
                Send(s, 48, 28, new Writer().U8(1).U32(0).U32(0));
                return;
            }
            s.actor.stageTaken |= 1 << (kedu - 1);
            GiveItem(s, m[7], m[8]);
            Send(s, 48, 28, new Writer().U8(0).U32((uint)m[7]).U32((uint)m[8]));
        }

        /// <summary>
        /// cBuyDianJiangGiftReq (48,29): a side (1, 2). While the stage runs and the role owns the side's card (below star 8),
        /// the first pack from its star on not bought is bought for its yuanbao, its items to the bag. sBuyDianJiangGiftRet
        /// (48,29): 0, else 1.
        /// </summary>
        [Msg(48, 29)]
        private void OnStagePack(Session s, Reader r)
        {
            int side = r.U8();
            int[] card = Array.Find(StageCards, c => c[0] == side);
            Pet p = card != null ? s.actor.pets.Find(x => x.petid == card[1]) : null;
            int star, index = -1;
            if (p == null || !s.actor.petStars.TryGetValue(p.uid, out star)) star = 1;
            for (int i = Math.Min(Math.Max(star - 1, 0), 6); p != null && star != 8 && i < StagePacks.Length && index < 0; i++)
                if ((s.actor.stagePacks[side - 1] & (1 << i)) == 0) index = i;
            if (StageOf(s.actor) == null || index < 0 || s.actor.yuanbao < StagePacks[index][1])
            {
                Send(s, 48, 29, new Writer().U8(1));
                return;
            }
            s.actor.stagePacks[side - 1] |= 1 << index;
            s.actor.yuanbao -= StagePacks[index][1];
            SendProps(s, PropYuanbao, s.actor.yuanbao);
            int[] libao = Array.Find(StageLibao, x => x[0] == StagePacks[index][0]);
            for (int i = 1; i + 1 < libao.Length; i += 2) GiveItem(s, libao[i], libao[i + 1]);
            Send(s, 48, 29, new Writer().U8(0));
        }
    }
}
