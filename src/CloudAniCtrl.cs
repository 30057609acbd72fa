using UnityEngine;

public class CloudAniCtrl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Plays the show animation only the first time the object is enabled; later enables leave it
    /// as it is.
    /// </summary>
    void OnEnable()
    {
        if (mShowMap3DAni == false)
        {
            ShowMap3DAni();
            mShowMap3DAni = true;
        }
    }

    void ShowMap3DAni()
    {
        gameObject.GetComponent<Animator>().Play("Map3Dshow");
    }

    bool mShowMap3DAni = false;
}
