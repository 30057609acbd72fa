// Stand-in for FX Maker's NcRotation: a spin effect component; nothing is drawn, so it holds no state.
using UnityEngine;

public class NcRotation : MonoBehaviour
{
}
