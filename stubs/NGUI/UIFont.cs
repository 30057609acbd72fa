// Stand-in for NGUI: UIFont, a bitmap font asset; keeps its settings, draws nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
