/*
 * Hides its own game object when Start runs, so the bar stays inactive until something else
 * enables it.
 */
using UnityEngine;

namespace RENNOTIA {
    public class GmBarImpl : MonoBehaviour {


        // Use this for initialization
        void Start() {
            if(gameObject != null) {
                gameObject.SetActive(false);
            }
        }
    }
}
