/*
 * Listens for level-up events while this object exists; each one saves the last character through
 * LoginWndMgr and, outside fight scenes, opens the level-up dialog.
 */
using RENNOTIA;
using UnityEngine;
using Configs;

public class RoleLeveUpMgr : MonoBehaviour
{
    void Start()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_LEVELUP, OnNetRoleLeveup);
    }


    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_LEVELUP, OnNetRoleLeveup);
    }
    void OnNetRoleLeveup(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        LoginWndMgr.SaveLastChar();
        // The save above still happens in fight scenes; only the dialog is skipped.
        if (CoreEntry.InFightScene) return;

        int oldLv = parameter.intParameter1;
        int newLv = parameter.intParameter2;

        MainPanelMgr.Instance.ShowDialog("roleLevelUpDlg", false, 1000);
    }
}
