/*
 * Destroys its own game object 0.8 seconds after each enable, showing one label.
 */
using UnityEngine;
using RENNOTIA;

public class GirlCritItem : MonoBehaviour {

    public UILabel m_Label;

    private void OnEnable()
    {
        Invoke("DestroyMyself", 0.8f);
    }

    private void DestroyMyself()
    {
        Destroy(gameObject);
    }
}
