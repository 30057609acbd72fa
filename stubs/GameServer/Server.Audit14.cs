// Stand-in for the game server: the friends' requests beyond the list and the asks (Server.Social.cs): ending a
// friendship (a friend's card) and the day's huoli gifts between friends (the friends' screen); the daily tasks' prizes
// and their activity points' chests (the daily tasks' screen), answered from the roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The day of the gifts below: the friends this role gave one today, the friends whose gift waits for it, the gifts it took today.</summary>
        public DateTime giftDay;
        public List<int> giftsGiven = new List<int>();
        public List<int> giftsWaiting = new List<int>();
        public int giftsTaken;
        /// <summary>The activity points that the daily tasks' awards gave, and the chests taken (bit n: DailyTaskActive row n).</summary>
        public int huoyue;
        public uint huoyueChests;
        /// <summary>When the role was last seen: its last entry, or its leaving the main city.</summary>
        public DateTime lastSeen = DateTime.Now;
    }

    public partial class Server
    {
        /// <summary>The huoli a friend's gift gives and the gifts a role may take a day (the client's GlobalConfigure names them friend_giveasphy_value, friend_acceptphy_times).</summary>
        private const int FriendGiftHuoli = 2, FriendGiftTakes = 10;

        /// <summary>The daily tasks' prizes (Resources/Config/DailyTask.txt, by id from 1): gold, yuanbao, activity points.</summary>
        private static readonly int[][] DailyTaskPrizes = { new[] { 1000, 0, 10 }, new[] { 500, 0, 10 }, new[] { 0, 100, 0 }, new[] { 0, 100, 0 }, new[] { 0, 100, 0 } };

        /// <summary>The activity chests (Resources/Config/DailyTaskActive.txt, by id from 1): the points each needs, its item and count.</summary>
        private static readonly int[][] HuoyueChests = { new[] { 20, 301, 1 }, new[] { 40, 302, 5 }, new[] { 60, 1401, 1 }, new[] { 80, 301, 2 } };

        /// <summary>An offline friend's time out of the game as the client reads it: seconds from 2010-01-01, its local time.</summary>
        private static uint LastSeen(Actor a) => (uint)(a.lastSeen - new DateTime(2010, 1, 1)).TotalSeconds;

        [AfterLogin]
        private void SeenNow(Session s)
        {
            s.actor.lastSeen = DateTime.Now;
        }

        private static Actor GiftDay(Actor a)
        {
            if (a.giftDay != DateTime.Today)
            {
                a.giftDay = DateTime.Today;
                a.giftsGiven.Clear();
                a.giftsWaiting.Clear();
                a.giftsTaken = 0;
            }
            return a;
        }

        private static bool CanGift(Actor me, Actor friend) => !GiftDay(me).giftsGiven.Contains(friend.id);

        private static bool GiftWaits(Actor me, Actor friend) => GiftDay(me).giftsWaiting.Contains(friend.id);

        private static int GiftTakesLeft(Actor me) => FriendGiftTakes - GiftDay(me).giftsTaken;

        /// <summary>
        /// cReqDelFriend (25,4): the friend's id. Both lose each other: sDelFriend (25,4) names the friend to the role that
        /// ended it (1), and this role to the friend (0) if it is online.
        /// </summary>
        [Msg(25, 4)]
        private void OnDeleteFriend(Session s, Reader r)
        {
            Actor friend = FindActor(r.I32(), null);
            if (s.actor == null || friend == null || !s.actor.friends.Remove(friend.id)) return;
            friend.friends.Remove(s.actor.id);
            Send(s, 25, 4, new Writer().U32((uint)friend.id).U8(1));
            SendToOnline(friend, 25, 4, new Writer().U32((uint)s.actor.id).U8(0));
        }

        /// <summary>A friend's gift, once a day: it waits for the friend, who hears sGetPresentTili (25,10): the huoli, the giver's id and name.</summary>
        private bool GiveGift(Actor me, Actor friend)
        {
            if (friend == null || !me.friends.Contains(friend.id) || !CanGift(me, friend)) return false;
            me.giftsGiven.Add(friend.id);
            GiftDay(friend).giftsWaiting.Add(me.id);
            SendToOnline(friend, 25, 10, new Writer().U32(FriendGiftHuoli).U32((uint)me.id).Str(me.name));
            return true;
        }

        /// <summary>A waiting gift, while the day's takes last, gives its huoli.</summary>
        private bool TakeGift(Actor me, Actor friend)
        {
            if (friend == null || GiftTakesLeft(me) < 1 || !me.giftsWaiting.Remove(friend.id)) return false;
            me.giftsTaken++;
            me.huoli += FriendGiftHuoli;
            return true;
        }

        /// <summary>cReqPresentTili (25,8): the friend's id, a name; the client reads no answer.</summary>
        [Msg(25, 8)]
        private void OnGiveFriendGift(Session s, Reader r)
        {
            if (s.actor != null) GiveGift(s.actor, FindActor(r.I32(), null));
        }

        /// <summary>cGiveAsPhysicalAsk (25,9): the friend's id, a name. A gift taken: the role's huoli, and sGetTiliResult (25,12): the huoli, the friend's id and name.</summary>
        [Msg(25, 9)]
        private void OnTakeFriendGift(Session s, Reader r)
        {
            Actor friend = FindActor(r.I32(), null);
            if (s.actor == null || !TakeGift(s.actor, friend)) return;
            SendProps(s, PropHuoli, s.actor.huoli);
            Send(s, 25, 12, new Writer().U32(FriendGiftHuoli).U32((uint)friend.id).Str(friend.name));
        }

        /// <summary>cFriendPresentOnkey (25,10), the gift to every friend not given one today; sFriendPresentOnkey (25,13): the friends given one.</summary>
        [Msg(25, 10)]
        private void OnGiveAllFriendGifts(Session s, Reader r)
        {
            if (s.actor == null) return;
            List<int> given = s.actor.friends.FindAll(id => GiveGift(s.actor, FindActor(id, null)));
            Writer w = new Writer().U16(given.Count);
            foreach (int id in given) w.U32((uint)id);
            Send(s, 25, 13, w);
        }

        /// <summary>cFriendGetPresentOnkey (25,11), every waiting gift while the day's takes last; the role's huoli, and sFriendGetPresentOnkey (25,14): the friends whose gift was taken.</summary>
        [Msg(25, 11)]
        private void OnTakeAllFriendGifts(Session s, Reader r)
        {
            if (s.actor == null) return;
            List<int> taken = new List<int>(GiftDay(s.actor).giftsWaiting).FindAll(id => TakeGift(s.actor, FindActor(id, null)));
            SendProps(s, PropHuoli, s.actor.huoli);
            Writer w = new Writer().U16(taken.Count);
            foreach (int id in taken) w.U32((uint)id);
            Send(s, 25, 14, w);
        }

        /// <summary>A daily task's award taken: its gold and yuanbao to the role, its activity points to the day's.</summary>
        private void DailyTaskPrize(Session s, int id)
        {
            int[] prize = DailyTaskPrizes[id - 1];
            s.actor.money += prize[0];
            s.actor.yuanbao += prize[1];
            s.actor.huoyue += prize[2];
            SendProps(s, PropMoney, s.actor.money, PropYuanbao, s.actor.yuanbao);
        }

        /// <summary>
        /// cReqEveryDayhuoyueGetAward (129,63): the chest. One the activity points reach and not yet taken gives its item;
        /// sGetEveryDayhuoyueAward (129,60): 0 (else 1), the chest, the chests taken.
        /// </summary>
        [Msg(129, 63)]
        private void OnHuoyueChest(Session s, Reader r)
        {
            int id = r.U8();
            if (s.actor == null) return;
            bool ok = id >= 1 && id <= HuoyueChests.Length && s.actor.huoyue >= HuoyueChests[id - 1][0] && (s.actor.huoyueChests >> id & 1) == 0;
            if (ok)
            {
                s.actor.huoyueChests |= 1u << id;
                GiveItem(s, HuoyueChests[id - 1][1], HuoyueChests[id - 1][2]);
            }
            Send(s, 129, 60, new Writer().U8(ok ? 0 : 1).U8(id).U32(s.actor.huoyueChests));
        }
    }
}
