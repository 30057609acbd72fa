// Stand-in for NGUI: UIFont, a bitmap font asset that labels refer to; draws nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
