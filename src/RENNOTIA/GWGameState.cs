namespace RENNOTIA
{
    /// <summary>
    /// The guild war's sign-up time is CorpsBattleMgr's GUILD_SIGN slot.
    /// </summary>
    public static class GWGameState
    {
        public const CorpsBattleMgr.GUILDSBATTLE_SLOT GWGAMESTATE_SIGN_UP = CorpsBattleMgr.GUILDSBATTLE_SLOT.GUILD_SIGN;
    }
}
