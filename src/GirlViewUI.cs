/*
 * Shows a full-screen view of one Harem config record. InitData loads its model, name and word
 * textures and keeps the record in desc, which DelayPlayGirlSound reads later, so InitData has to
 * run first. OnEnable plays a UI sound and fades the background in. The return button fades it
 * back out and hides the dialog only once that fade ends.
 */
using UnityEngine;

public class GirlViewUI : PanelBase
{
    public GameObject M_BigBG;

    public UIButton m_ButtonReturn;

    public UITexture m_Texture;

    public UITexture m_TextureName;

    public UITexture m_TextureWord;

    private Configs.Harem desc;

    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
    }

    public void InitData(int id)
    {
        // The record stays in desc because DelayPlayGirlSound draws from its haremSound array
        // after this method returns.
        desc = Configs.CsvLoader.GetRecordHarem(id);
        m_Texture.mainTexture = RENNOTIA.CoreEntry.gResLoader.Load(desc.model, typeof(Texture)) as Texture;
        m_TextureName.mainTexture = RENNOTIA.CoreEntry.gResLoader.Load(desc.pic, typeof(Texture)) as Texture;
        m_TextureWord.mainTexture = RENNOTIA.CoreEntry.gResLoader.Load(desc.haremWord, typeof(Texture)) as Texture;
    }

    void OnEnable()
    {
        RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100064);
        StartTweenAlphaShow(M_BigBG);
    }

    void DelayPlayGirlSound()
    {
        // Random.Range with int bounds excludes the upper bound, so every valid index can be
        // picked; a one-entry array always yields index 0 via Range(0,1).
        int index = UnityEngine.Random.Range(0, desc.haremSound.Length);
        RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(desc.haremSound[index]);
    }

    void OnReturnClick(GameObject obj)
    {
        // Before the fade-out starts, the first GirlUI found in the scene plays its own sound and
        // effect.
        FindObjectOfType<GirlUI>().PlaySoundAndEffect();
        // The dialog is hidden from OnHideFinish when the tween completes, not here, so the fade
        // can play out.
        StartTweenAlphaHide(M_BigBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlViewUI");
    }
}
