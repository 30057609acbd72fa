/*
 * Previews the next ten harem levels, one pooled row per level, each with five attribute bonuses
 * and the beauty unlocked at that level, if any. Awake builds the ten rows once, and every enable
 * refills them starting from the current level. A click on the dark background fades the panel out
 * and then hides the dialog.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GirlLevelPreviewUI : PanelBase
{
    UIGrid m_Grid;
    GameObject m_BigBG;
    GameObject m_SmallBG;
    List<GirlPreviewItem> m_ItemList = new List<GirlPreviewItem>();

    /// <summary>
    /// The two arrays are paired by index: each field name read from HaremExp by reflection is
    /// shown after the prefix at the same position. Both must stay five long to match the five
    /// labels in each row.
    /// </summary>
    string[] m_AttrContext = new string[] { "phy_atk", "hp","phy_def", "mgc_def", "mgc_atk" };
    string[] m_AttrStr = new string[] { "物攻 +", "生命 +", "物防 +", "法防 +", "法攻 +" };

	void Awake()
    {
        m_ItemList.Clear();
        m_Grid = FindComponentDeepSearch<UIGrid>("Grid");
        m_SmallBG = FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_BigBG = FindComponentDeepSearch<UISprite>("大黑背景").gameObject;

		m_Grid.DestroyAll();
        // The ten rows match the ten levels, from level to level + 9, that OnEnable fills.
        for (int i = 0; i < 10; ++i)
		{
            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Girl/GirlPreviewItem") as GameObject);
            m_ItemList.Add(obj.GetComponent<GirlPreviewItem>());
        }
        m_Grid.Reposition();
    }

    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
	}

	void OnEnable()
    {
        StartTweenAlphaShow(m_SmallBG);

        int level = GirlMgr.Instance.GirlInfo.level;//阶层

        Dictionary<int, int> data = new Dictionary<int, int>();
        CsvTable table = CsvMgr.Instance.loadFile("Harem");
        for (int i = 0; i < table.Count; ++i)
        {
            Configs.Harem obj = table.mList[i] as Configs.Harem;
            // Maps haremlevel to femeID; a repeated haremlevel in the table makes Dictionary.Add
            // throw.
            data.Add(obj.haremlevel, obj.femeID);
        }

        int j = 0;
        for (int i = level; i <= level + 9; ++i)
        {
            Configs.HaremExp desc = Configs.CsvLoader.GetRecordHaremExp(i);
            if (desc != null)
            {
                m_ItemList[j].gameObject.SetActive(true);
                m_ItemList[j].m_LabelLevel.text = desc.describe;
                for (int k = 0; k < m_AttrContext.Length; ++k)
                {
                    // GetField returns null for a name that HaremExp lacks, which would throw
                    // here; the value is turned into a float through its string form.
                    float value = float.Parse(desc.GetType().GetField(m_AttrContext[k]).GetValue(desc).ToString());
                    m_ItemList[j].m_LabelList[k].text = m_AttrStr[k] + value;
                }

                if (data.ContainsKey(desc.level))
                {
                    Configs.Harem harem = Configs.CsvLoader.GetRecordHarem(data[desc.level]);
                    m_ItemList[j].m_SpriteIcon.gameObject.SetActive(true);
                    m_ItemList[j].m_SpriteIcon.spriteName = harem.HeadIcon;
                    m_ItemList[j].m_LabelName.gameObject.SetActive(true);
                    m_ItemList[j].m_LabelName.text = "开启" + harem.name;
                }
                else
                {
                    m_ItemList[j].m_SpriteIcon.gameObject.SetActive(false);
                    m_ItemList[j].m_LabelName.gameObject.SetActive(false);
                }
            }
            else
            {
                // Levels past the end of the table hide their row.
                m_ItemList[j].gameObject.SetActive(false);
            }
            ++j;
        }
    }

    void OnReturnClick(GameObject obj)
    {
        StartTweenAlphaHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlLevelPreviewUI");
    }

    void OnDisable()
    {
    }
}
