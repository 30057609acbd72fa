/*
 * Destroys its own game object one second after each enable, showing one label.
 */
using UnityEngine;
using RENNOTIA;

public class GirlFlyExpItem : MonoBehaviour {

    public UILabel m_Label;

    private void OnEnable()
    {
        Invoke("DestroyMyself", 1.0f);
    }

    private void DestroyMyself()
    {
        Destroy(gameObject);
    }
}
