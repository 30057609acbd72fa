namespace RENNOTIA
{
    /// <summary>A hero of a challenged team: its card attributes and its creature.</summary>
    public class ChallengeHero
    {
        public PlayerAttr m_Attr = new PlayerAttr();
        public int m_iCreatureID;
    }
}
