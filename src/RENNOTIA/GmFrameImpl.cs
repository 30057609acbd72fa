/*
 * Deactivates its own game object in Start, keeping the frame hidden until another component turns
 * it on.
 */
namespace RENNOTIA {
    using UnityEngine;
    public class GmFrameImpl : MonoBehaviour {



        // Use this for initialization
        void Start() {
            if(this.gameObject != null) {
                this.gameObject.SetActive(false);
            }
        }


    }
}
