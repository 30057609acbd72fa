/*
 * Places an effect object and destroys it outright after the number of seconds passed to Init.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class SceneEfx : MonoBehaviour
    {
        public void Init(Vector3 pos, float destoryTime)
        {
            this.transform.position = pos;

            this.Invoke("AutoDestory", destoryTime);
        }

        void AutoDestory()
        {
            this.CancelInvoke("AutoDestory");
            Destroy(this.gameObject);
        }
    }
}
