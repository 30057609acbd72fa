using RENNOTIA;
using UnityEngine;

/// <summary>
/// Placeholder component with no behaviour.
/// </summary>
public class SelAreaListWnd : MonoBehaviour
{
    public SelAreaListWnd()
    {

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

}
