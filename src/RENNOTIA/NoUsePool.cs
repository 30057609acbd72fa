/*
 * Keeps the children present at Awake as hidden templates and, each time the object is enabled,
 * replaces the previous set of copies with fresh active clones of them. tranOld and tranNew share
 * indices, so clone i always comes from template i.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class NoUsePool : MonoBehaviour
    {
        Transform[] tranOld = null;
        Transform[] tranNew = null;
        void Awake()
        {
            tranOld = new Transform[transform.childCount];
            tranNew = new Transform[transform.childCount];

            for (int i = 0; i < tranOld.Length; i++)
            {
                tranOld[i] = transform.GetChild(i);
                // Templates stay inactive, and clones later added as siblings never become
                // templates because tranOld is filled only once, here.
                tranOld[i].gameObject.SetActive(false);
            }
        }

        void OnEnable()
        {
            if (tranOld != null && tranOld.Length > 0)
            {
                for (int i = 0; i < tranOld.Length; i++)
                {
                    if (tranNew[i] != null)
                    {
                        GameObject.DestroyImmediate(tranNew[i].gameObject);
                        tranNew[i] = null;
                    }
                }

                for (int i = 0; i < tranOld.Length; i++)
                {
                    GameObject obj = GameObject.Instantiate(tranOld[i].gameObject, tranOld[i].transform.position, tranOld[i].transform.rotation) as GameObject;
                    tranNew[i] = obj.transform;
                    tranNew[i].transform.parent = tranOld[i].transform.parent;
                    tranNew[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
