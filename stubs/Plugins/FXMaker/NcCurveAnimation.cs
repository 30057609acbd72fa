// Stand-in for FX Maker's NcCurveAnimation: keeps its timing; nothing is animated.
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
	public float m_fDelayTime;
	public float m_fDurationTime;
}
