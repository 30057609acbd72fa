/*
 * Lists every Harem config entry with unowned entries first. Each enable reorders the table and
 * rebuilds the grid. Each unowned entry gets a button named by its femeID, so OnGoToClick can
 * close the panel and jump to that entry's gotopage.
 */
using Configs;
using UnityEngine;
using RENNOTIA;

public class GirlDisplayUI : PanelBase {

    private UIGrid m_Grid;
    private UIButton m_ButtonReturn;

    void Awake()
    {
        m_Grid = transform.FindChild("小黄背景/Scroll View/Grid").GetComponent<UIGrid>();
        m_ButtonReturn = transform.FindChild("小黄背景/ButtonReturn").GetComponent<UIButton>();
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlDisplayUI", true);
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
    }

    void OnEnable()
    {
        CsvTable table = CsvMgr.Instance.loadFile("Harem");
        // Bubble sort over table.mList in place: an owned entry is swapped past an unowned one, so
        // owned, unowned, owned, unowned ends as unowned, unowned, owned, owned, with each group
        // keeping its order.
        for (int i = table.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                Configs.Harem object1 = table.mList[j] as Configs.Harem;
                Configs.Harem object2 = table.mList[j + 1] as Configs.Harem;
                if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)object1.femeID)
                    && !GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)object2.femeID))
                {
                    // The owned record is moved as a CopyData copy, so afterwards the list holds
                    // that copy rather than the loaded object.
                    Configs.Harem temp = object1.CopyData();
                    table.mList[j] = table.mList[j + 1];
                    table.mList[j + 1] = temp;
                }
            }
        }
        m_Grid.DestroyAll();
        for (int i = 0; i < table.Count; i++)
        {
            Configs.Harem csv = table.mList[i] as Configs.Harem;

            GameObject item = NGUITools.AddChild(m_Grid.gameObject,
                 CoreEntry.gResLoader.Load("UI/Prefabs/Girl/GirlDisplayItem", 0f, string.Empty, true) as GameObject);
            item.name = csv.femeID.ToString();
            GirlDisplayItem script = item.GetComponent<GirlDisplayItem>();
            // OnGoToClick parses this name back into the Harem id.
            script.m_Button.name = csv.femeID.ToString();

            UIEventListener.Get(script.m_Button.gameObject).onClick = OnGoToClick;

            script.m_TextureIcon.mainTexture = RENNOTIA.CoreEntry.gResLoader.Load(csv.model, typeof(Texture)) as Texture;
            script.m_TextureName.mainTexture = RENNOTIA.CoreEntry.gResLoader.Load(csv.pic, typeof(Texture)) as Texture;

            // Owned entries hide the button and show the YLQ sprite. Others hide the sprite and
            // show haremSource as text.
            if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)csv.femeID))
            {
                script.m_Button.gameObject.SetActive(false);
                script.m_Sprite.spriteName = "YLQ";
                script.m_Label.text = string.Empty;
            }
            else
            {
                script.m_Sprite.gameObject.SetActive(false);
                script.m_Label.text = csv.haremSource;
            }
        }

        m_Grid.Reposition();
    }

    void OnGoToClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlDisplayUI", true);

        Configs.Harem csv = CsvLoader.GetRecordHarem(int.Parse(obj.name));
        AchieveMgr.Instance.OnGoToActiveTarget(csv.gotopage);
    }
}
