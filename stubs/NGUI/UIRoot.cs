// Stand-in for NGUI: UIRoot, the top of the UI with the height the screens are laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>The height the screens are laid out for.</summary>
    public int activeHeight { get { return manualHeight; } }
}
