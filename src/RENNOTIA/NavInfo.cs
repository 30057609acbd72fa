using UnityEngine;

namespace RENNOTIA
{
    /// <summary>A place around an actor that an attacker can take (AIInfo); active while taken.</summary>
    public struct NavInfo
    {
        public bool m_bActive;
        public Vector3 m_vNavPos;
    }
}
