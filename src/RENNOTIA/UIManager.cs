/*
 * In Awake, makes sure a GameObject named GameUI exists, creating one if none is found, then calls
 * CoreEntry.InitUI.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class UIManager : MonoBehaviour
    {

        void Awake()
        {
            Init();
        }

        void Start()
        {

        }

        void Init()
        {
            GameObject UIRoot = GameObject.Find("GameUI");
            if (UIRoot == null)
            {
                UIRoot = new GameObject("GameUI");
            }
            CoreEntry.InitUI();
        }

    }


}
