/*
 * A click on an object named "Button - Here" or "Here" opens the message box through
 * MessageBoxLogic.mInstance, which that component sets in its Start. OnReturn starts a coroutine
 * that waits 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class MainUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnReturn()
    {
        StartCoroutine(retrunLevel());
    }

    void OnClick()
    {
        if (gameObject.name == "Button - Here" || gameObject.name == "Here")
        {
            MessageBoxLogic.mInstance.Show(true);
        }
    }

    IEnumerator retrunLevel()
    {
        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator LaterLoadingLevel()
    {
        yield return new WaitForSeconds(0.2f);
        RENNOTIA.CoreEntry.gResLoader.LoadLevel("RoleSelection", RENNOTIA.ESceneState.ESS_RoleSelection);
    }
}
