/*
 * Shows either a message box or a map panel, never both, and exposes itself through the static
 * mInstance set in Start. GotoRoleSelection waits 0.2 seconds, then loads the RoleSelection scene
 * through CoreEntry.gResLoader.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;

public class MessageBoxLogic : MonoBehaviour
{
    public GameObject mMessageBox;
    public GameObject mMapPanel;

    public static MessageBoxLogic mInstance;

    // Use this for initialization
    void Start()
    {
        mInstance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CloseMessageBox()
    {
        Show(false);
        mMapPanel.SetActive(true);
    }
    public void GotoRoleSelection()
    {
        StartCoroutine(LoadLevel());
    }
    public void Show(bool bShow)
    {
        mMessageBox.SetActive(bShow);
        mMapPanel.SetActive(!bShow);
    }

    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(0.2f);
        CoreEntry.gResLoader.LoadLevel("RoleSelection", ESceneState.ESS_RoleSelection);
    }
}
