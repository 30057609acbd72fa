using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// State of the fight scene now loaded (the guide arrows it holds, the zone opened last, the
    /// boss skill factor), and scene changes that pass through the loading scene: LoadScene loads
    /// the loading scene, whose Loading script calls LoadSceneCB to load the target.
    /// </summary>
    public class SceneMgr : MonoBehaviour
    {
        /// <summary>Name of the scene that shows while another loads.</summary>
        public const string LOADING_SCENE = "Loading";

        /// <summary>The guide arrows placed in the scene, by index.</summary>
        public GameObject[] ArrowBbjArray = new GameObject[0];
        /// <summary>The zone of the scene opened last (0 the first).</summary>
        public int curOpenZoneID = 0;
        /// <summary>Factor on the attack percentages of boss skills.</summary>
        public float m_fBossSkillNum = 1f;

        private bool m_playerOnElevator = false;
        private string m_targetScene;

        public bool IsPlayerOnElevator()
        {
            return m_playerOnElevator;
        }

        /// <summary>Goes to the scene through the loading scene.</summary>
        public void LoadScene(string sceneName)
        {
            m_targetScene = sceneName;
            CoreEntry.gResLoader.LoadLevel(LOADING_SCENE, 8f);
        }

        /// <summary>Called by the loading scene once it shows: loads the scene asked for.</summary>
        public void LoadSceneCB()
        {
            if (string.IsNullOrEmpty(m_targetScene))
            {
                return;
            }
            string sceneName = m_targetScene;
            m_targetScene = null;
            curOpenZoneID = 0;
            CoreEntry.gResLoader.LoadLevel(sceneName, 8f);
        }
    }
}
