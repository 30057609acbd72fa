// Stand-in for the game server: the friends: the list, the recommended roles, the asks and their answers, ending a
// friendship (a friend's card), the day's huoli gifts between friends (the friends' screen) and when an offline friend
// was last seen, answered from the roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        public List<int> friends = new List<int>();
        /// <summary>Roles that asked to be this role's friend and wait for its answer.</summary>
        public List<int> friendAsks = new List<int>();
        /// <summary>The day of the gifts below: the friends this role gave one today, the friends whose gift waits for it, the gifts it took today.</summary>
        public DateTime giftDay;
        public List<int> giftsGiven = new List<int>();
        public List<int> giftsWaiting = new List<int>();
        public int giftsTaken;
        /// <summary>When the role was last seen: its last entry, or its leaving the main city.</summary>
        public DateTime lastSeen = DateTime.Now;
    }

    public partial class Server
    {
        /// <summary>The huoli a friend's gift gives and the gifts a role may take a day (the client's GlobalConfigure names them friend_giveasphy_value, friend_acceptphy_times).</summary>
        private const int FriendGiftHuoli = 2, FriendGiftTakes = 10;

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

        private Writer FriendItem(Writer w, Actor a, Actor me = null)
        {
            return w.U32((uint)a.id).U8(a.level).U8(a.job).U8(a.sex).U8(1).U32(0).U8(Online(a) != null ? 1 : 0).Str(a.name).U32(LastSeen(a)).U8(me == null || CanGift(me, a) ? 1 : 0).U8(me != null && GiftWaits(me, a) ? 1 : 0);
        }

        /// <summary>sFriendList (25,1): the friends, the roles that asked, the times left to take a gift.</summary>
        [Msg(25, 1)]
        private void OnFriendList(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U8(s.actor.friends.Count);
            foreach (int id in s.actor.friends) FriendItem(w, FindActor(id, null), s.actor);
            w.U8(s.actor.friendAsks.Count);
            foreach (int id in s.actor.friendAsks) FriendItem(w, FindActor(id, null));
            Send(s, 25, 1, w.U16(GiftTakesLeft(s.actor)));
        }

        /// <summary>sFriendRecommendList (25,9): roles that are not yet friends.</summary>
        [Msg(25, 7)]
        private void OnFriendRecommend(Session s, Reader r)
        {
            if (s.actor == null) return;
            List<Actor> others = new List<Actor>();
            foreach (Actor a in AllActors())
            {
                if (a != s.actor && !s.actor.friends.Contains(a.id) && others.Count < 10) others.Add(a);
            }
            Writer w = new Writer().U8(others.Count);
            foreach (Actor a in others) w.U32((uint)a.id).U8(a.level).U8(a.job).U8(a.sex).Str(a.name);
            Send(s, 25, 9, w);
        }

        /// <summary>
        /// cReqAddFriend (25,2): role id (0: by name), name. No such role (or oneself): sAddFriendFail
        /// (25,15). Else the asker waits in the role's list and, if it is online, it gets sAddFriendAsk (25,3).
        /// </summary>
        [Msg(25, 2)]
        private void OnAddFriend(Session s, Reader r)
        {
            int id = (int)(uint)r.I32();
            string name = r.Str();
            Actor target = s.actor != null ? FindActor(id, name) : null;
            if (target == null || target == s.actor)
            {
                Send(s, 25, 15, new Writer().U8(1));
                return;
            }
            if (target.friends.Contains(s.actor.id) || target.friendAsks.Contains(s.actor.id)) return;
            target.friendAsks.Add(s.actor.id);
            SendToOnline(target, 25, 3, new Writer().U32((uint)s.actor.id).Str(s.actor.name));
        }

        /// <summary>
        /// cReqAddFriendAsk (25,3): the asker's id, 0 to accept, else refuse. On accepting both become
        /// friends and each online one gets sAddFriend (25,2) naming the other.
        /// </summary>
        [Msg(25, 3)]
        private void OnAnswerFriend(Session s, Reader r)
        {
            int id = r.I32();
            int refuse = r.U8();
            Actor asker = FindActor(id, null);
            if (s.actor == null || asker == null || !s.actor.friendAsks.Remove(id) || refuse != 0) return;
            s.actor.friends.Add(asker.id);
            asker.friends.Add(s.actor.id);
            Send(s, 25, 2, new Writer().U32((uint)asker.id).Str(asker.name));
            SendToOnline(asker, 25, 2, new Writer().U32((uint)s.actor.id).Str(s.actor.name));
        }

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
    }
}
