/*
 * Places an effect object and, after the given number of seconds, hands it back to the game object
 * pool instead of destroying it.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class SceneEfxPool : MonoBehaviour
    {
        public void Init(Vector3 pos, float destoryTime)
        {
            this.transform.position = pos;

            this.Invoke("AutoDestory", destoryTime);
        }

        void AutoDestory()
        {
            this.CancelInvoke("AutoDestory");

            //这个很重要,会调用到OnDisable
            CoreEntry.gGameObjPoolMgr.Destroy(this.gameObject);
        }
    }
}
