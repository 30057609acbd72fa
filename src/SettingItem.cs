/*
 * Settings list item that mirrors the global music, effects and quality flags held in CoreEntry
 * onto its widgets and writes changes back. Each sound click handler first updates the CoreEntry
 * flag, then calls SaveSoundConfig, then refreshes the matching widget, so the saved data holds
 * the new value. Sound settings are stored as three pipe-joined booleans under "SoundConfig"; push
 * settings are stored as a JSON array under "PushConfig".
 */
using UnityEngine;
using System.Text;
using RENNOTIA;
using System.Collections.Generic;
using LitJson;

public class SettingItem : OptionItem {
    #region Resources

    private const string m_ItemPath = "UI/Prefabs/SysConfig/SettingListItem";
    #endregion

    #region UI Components

    public GameObject m_MusicToggle;
    public GameObject m_EaxToggle;
    public UIToggle m_HighQuaToggle;
    public UIToggle m_LowQuaToggle;
    public UIGrid m_Grid;
    #endregion

    List<GameObject> m_SettingList = new List<GameObject>();

    public SettingItem() {
    }

    public override void Show() {
        // Music and effects states are shown by activating a GameObject, while quality uses a pair
        // of UIToggles set opposite each other.
        m_MusicToggle.SetActive(CoreEntry.cfg_bMusicToggle);
        m_EaxToggle.SetActive(CoreEntry.cfg_bEaxToggle);
        m_HighQuaToggle.startsActive = CoreEntry.cfg_bQualityToggle;
        m_HighQuaToggle.value = CoreEntry.cfg_bQualityToggle;
        m_LowQuaToggle.startsActive = !CoreEntry.cfg_bQualityToggle;
        m_LowQuaToggle.value = !CoreEntry.cfg_bQualityToggle;
    }

    public override void Hide() {
        for(int i = 0; i < m_SettingList.Count; i++) {
            GameObject.Destroy(m_SettingList[i]);
        }
        m_SettingList.Clear();
    }

    void SetMusicMute(bool isMute) {

        // The flag stores the opposite of mute, so passing true turns music off.
        CoreEntry.cfg_bMusicToggle = !isMute;

        // Expects a GameObject named logic to exist; only its AudioSource is muted, and playback
        // restarts when it is unmuted.
        AudioSource audioSource = GameObject.Find("logic").GetComponent<AudioSource>();
        if (audioSource != null) {
            audioSource.mute = isMute;
            if (!audioSource.mute) {
                audioSource.Play();
            }
        }
    }

    private void SaveSoundConfig() {
        bool isMusicOn = CoreEntry.cfg_bMusicToggle;
        bool isEaxOn = CoreEntry.cfg_bEaxToggle;
        bool QualityOn = CoreEntry.cfg_bQualityToggle;
        // bool.ToString gives True or False, so the stored text looks like True|False|True, in
        // music, effects, quality order.
        string stringBoolArray = isMusicOn.ToString() + "|" + isEaxOn.ToString() + "|" + QualityOn.ToString();
        NGUITools.Save("SoundConfig", System.Text.Encoding.UTF8.GetBytes(stringBoolArray));

    }

    //--------------------------------事件-------------------------------------

    public void OnClickMusic(){
        // Passing the current flag toggles it: with music on, isMute is true and the flag becomes
        // false.
        SetMusicMute(CoreEntry.cfg_bMusicToggle);
        
        SaveSoundConfig();
        
        if (CoreEntry.cfg_bMusicToggle) {
            CoreEntry.gAudioMgr.PlayUISound(300001); //-- 播放背景音
        }
        m_MusicToggle.SetActive(CoreEntry.cfg_bMusicToggle);
    }

    public void OnClickEax() {
        CoreEntry.cfg_bEaxToggle = !CoreEntry.cfg_bEaxToggle;
        SaveSoundConfig();

        if (CoreEntry.cfg_bEaxToggle) {
            CoreEntry.gAudioMgr.PlayUISound(300001); //-- 播放背景音
        }

        m_EaxToggle.SetActive(CoreEntry.cfg_bEaxToggle);

    }

    public void OnClickQuality() {

        // Only the high-quality toggle is read; the low toggle is expected to be its complement.
        CoreEntry.cfg_bQualityToggle = m_HighQuaToggle.value;
        SaveSoundConfig();
    }

    void OnClickPushBtn(int id) {

            // Toggling reads through the indexer, so id must already be a key in the dictionary.
            CoreEntry.cfg_bPushToggles[id] = !CoreEntry.cfg_bPushToggles[id];

            StringBuilder sb = new StringBuilder();
            JsonWriter jw = new JsonWriter(sb);

            // The whole dictionary is rewritten each time as [{"id":n,"value":bool},...], not just
            // the changed entry.
            jw.WriteArrayStart();
            foreach (int i in CoreEntry.cfg_bPushToggles.Keys)
            {
                jw.WriteObjectStart();

                jw.WritePropertyName("id");
                jw.Write(i);

                jw.WritePropertyName("value");
                jw.Write(CoreEntry.cfg_bPushToggles[i]);

                jw.WriteObjectEnd();
            }
            jw.WriteArrayEnd();

            NGUITools.Save("PushConfig", System.Text.Encoding.UTF8.GetBytes(sb.ToString()));

    }

    class SendSet {
        public string title;
    }
}
