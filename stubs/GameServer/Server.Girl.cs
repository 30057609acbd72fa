// Stand-in for the game server: the beauties' state (the one out on an outing, the yuanbao favours left today) sent after a role enters.
namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The yuanbao favours (元宝宠幸) the role has left today.</summary>
        public int beautyFlowers = 1;
        /// <summary>The beauty that the role's state names (Harem femeID), 0 none.</summary>
        public int beautyStateId;
        /// <summary>The robberies of the beauties' outings the role has left today.</summary>
        public int beautyRobs;
    }

    public partial class Server
    {
        /// <summary>sBeautyStates (51,8): robberies left, the beauty of the state, yuanbao favours left.</summary>
        [AfterLogin]
        private void SendBeautyStates(Session s)
        {
            Send(s, 51, 8, new Writer().U16(s.actor.beautyRobs).U32((uint)s.actor.beautyStateId).U16(s.actor.beautyFlowers));
        }
    }
}
