// Stand-in for FX Maker's NcParticleSystem: keeps its timing; no particles are drawn.
using UnityEngine;

public class NcParticleSystem : MonoBehaviour
{
	public float m_fStartDelayTime;
	public float m_fStartLifeTimeRate;
}
