namespace RENNOTIA
{
    /// <summary>
    /// What an actor is in a fight. A creature row's ctype names the kind of a spawned monster
    /// (AT_MONSTER when it names none of the monster kinds); heroes are players.
    /// </summary>
    public enum ActorType
    {
        AT_NONE = 0,
        AT_LOCAL_PLAYER = 1,
        AT_REMOTE_PLAYER = 2,
        AT_PVP_PLAYER = 3,
        AT_MONSTER = 4,
        AT_BOSS = 5,
        AT_NPC = 6,
        AT_MECHANICS = 7,
        AT_TRAP = 8,
        AT_NON_ATTACK = 9,
    }
}
