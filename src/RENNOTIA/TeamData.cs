using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// The heroes of one saved lineup, in position order; an empty position has ID 0.
    /// </summary>
    public class TeamData
    {
        public List<TeamMember> m_TeamList = new List<TeamMember>();
    }
}
