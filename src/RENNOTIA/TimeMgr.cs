using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Holds the game's time speed as a requested scale multiplied by a global factor.
    /// </summary>
    public class TimeMgr : MonoBehaviour
    {
        private float m_globalScale = 1.1f;
        private float m_timeScale = 1f;

        void Start()
        {

        }

        /// <summary> 全局的速度系数 </summary>
        public float GlobalScale
        {
            get { return m_globalScale; }
            set { m_globalScale = value; }
        }

        /// <summary> 游戏时间的放缩比例 </summary>
        public float TimeScale
        {
            // Returns the requested value, so writing back what was read keeps the speed: set
            // 1, read 1.
            get { return m_timeScale; }
            // Applies requested × global to Unity, e.g. 2 × 1.1 gives Time.timeScale 2.2. A new
            // GlobalScale takes effect only on the next set.
            set
            {
                m_timeScale = value;
                Time.timeScale = m_timeScale * m_globalScale;
            }
        }
    }
}
