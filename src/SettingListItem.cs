/*
 * List row for one push setting: Init fills the title and id and shows the on-marker from the
 * shared push-toggle dictionary, and a click forwards the id to the registered callback.
 */
using UnityEngine;

public class SettingListItem : MonoBehaviour {

    public UILabel m_Title;
    public GameObject m_Button;
    public GameObject m_ButtonOn;

    public int m_ID;
    ItemOnClickDelegate m_ItemClick;

    public void Init(Configs.Push data) {
        m_Title.text = data.pushTitle;

        m_ID = data.pushID;
        m_ButtonOn.SetActive(RENNOTIA.CoreEntry.cfg_bPushToggles[m_ID]);

        UIEventListener.Get(m_Button).onClick = OnClickButton;
    }

    public void RegOnClick(ItemOnClickDelegate click) {
        m_ItemClick = click;
    }

    void OnClickButton(GameObject obj) {
        if (m_ItemClick != null)
            m_ItemClick(m_ID);

        // Re-read after the callback so any change it made to the shared flag is shown.
        m_ButtonOn.SetActive(RENNOTIA.CoreEntry.cfg_bPushToggles[m_ID]);
    }

    public delegate void ItemOnClickDelegate(int index);
}
