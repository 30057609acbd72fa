// Stand-in for the game server: the main city's part, which tells each role in the city of the other roles there; a
// role that enters the game stands in the city, and one that asks for a map's drops (20,22), which the client sends
// after loading any map but the city's, is out of it from then, also on a map the client loaded itself (the league's
// replay 861).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The sessions whose roles stand in the main city (every role that entered the game).</summary>
        private readonly List<Session> mCity = new List<Session>();

        /// <summary>
        /// A role enters the city (its earlier session, if any, leaves it): sOtherActorAppear (0,4)
        /// (handle and entity id the role's id, x, y) tells it of each role there and each of those of it.
        /// </summary>
        [AfterLogin]
        private void EnterCity(Session s)
        {
            foreach (Session gone in mCity.FindAll(x => x.actor == s.actor || !x.socket.Connected)) Leave(gone);
            foreach (Session o in mCity)
            {
                Send(s, 0, 4, Appear(o.actor));
                Send(o, 0, 4, Appear(s.actor));
            }
            mCity.Add(s);
        }

        /// <summary>sActorViewActorDataSimple (26,8): the role's id, name and cards, each as the card list (34,1) writes it.</summary>
        private Writer ShortView(Actor a)
        {
            return ViewPets(new Writer().I32(a.id).Str(a.name), a);
        }

        /// <summary>The role's cards in a view (stPetData), each as the card list (34,1) writes it.</summary>
        private Writer ViewPets(Writer w, Actor a)
        {
            w.U8(a.pets.Count);
            foreach (Pet p in a.pets) PetData(new Session { actor = a }, p, w);
            return w;
        }

        private static Writer Appear(Actor a)
        {
            return new Writer().U64((ulong)a.id).U32((uint)a.id).F32(0).F32(0);
        }

        /// <summary>
        /// A role whose connection closed leaves the city: the others get sEntityDisappear (0,5), its
        /// handle and id, as its connection ends.
        /// </summary>
        private void LeaveCity()
        {
            foreach (Session gone in mCity.FindAll(x => !x.socket.Connected)) Leave(gone);
        }

        private void Leave(Session gone)
        {
            mCity.Remove(gone);
            gone.actor.lastSeen = System.DateTime.Now;
            foreach (Session o in mCity) if (o.socket.Connected) Send(o, 0, 5, new Writer().U64((ulong)gone.actor.id).U32((uint)gone.actor.id));
        }

        /// <summary>The entry into the game puts the role in the main city (sEnterScene map 1), whatever fight its last stay left it in.</summary>
        [AfterLogin]
        private void EnterTheCity(Session s)
        {
            if (s.actor != null) s.actor.outOfCity = false;
        }

        /// <summary>
        /// cGetFubenAwardInfo (20,22): param1 (the hegemony's fight id on its map, else 0), sent after every load of a map but
        /// the city's (DropMgr). The role is out of the city, so its exit (20,10) leads back there; no drops are answered.
        /// </summary>
        [Msg(20, 22)]
        private void OnGetMapDrops(Session s, Reader r)
        {
            if (s.actor != null) s.actor.outOfCity = true;
        }
    }
}
