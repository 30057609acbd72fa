/*
 * Shows a read-only detail dialog for one JingNang record kept in the static CurJinNang slot.
 * Callers must set CurJinNang before enabling the dialog, because OnEnable reads it and rebuilds
 * the whole view. OnSelJinNang fills the name, star level and current skill description. It then
 * adds the skill description of the next-quality record found by getNextRecord, and a vertical
 * list of rows for the dragon balls owned in the record's group.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class DialogViewJinNang : PanelBase
{
    /// <summary>
    /// Shared by every instance of the dialog. It must be non-null when the dialog is enabled,
    /// because OnSelJinNang reads its fields without a check.
    /// </summary>
    static JingNang s_curJinNang = null;
    public static JingNang CurJinNang
    {
        set { s_curJinNang = value; }
        get { return s_curJinNang; }
    }
    // Use this for initialization
    void Start()
    {

    }

    public UILabel m_curJinNangNameRight;
    public UISliderEx m_curStarLevelRight;
    public UISprite m_isInTeam;

    public UILabel m_jinNangEffectInfo;
    public UILabel m_upgradeEffectInfo;

    public UIWidget m_dragonBallsParent;
    public JinNangToggleItem m_selJinNangItemRight;

    private string JinDragonBallBarPath = "UI/Prefabs/JingNangUpgrade/JinNangDrogBar";

    void OnEnable()
    {
        OnSelJinNang(s_curJinNang);
    }
    private void OnSelJinNang(JingNang tableRecord)
    {
        m_selJinNangItemRight.setJinNangData(tableRecord);

        // Quality is used 1-based. Quality 1 picks the first colour prefix in strColorStarLevel
        // and quality 3 picks the third; the prefix is put in front of the name.
        string ss = AttrViewUtil.strColorStarLevel[tableRecord.quality - 1];
        m_curJinNangNameRight.text = ss + tableRecord.name;
        m_curStarLevelRight.CurValue = tableRecord.quality;

        //groupdata---------
        JingNang curJinNang = tableRecord;
        SkillDesc curSkillDesc = CsvLoader.GetRecordSkillDesc(curJinNang.skillId);

        // getNextRecord returns null for the highest quality in a group, so the upgrade text is
        // cleared in that case.
        JingNang nextJin = getNextRecord(curJinNang);
        if (nextJin != null)
        {
            SkillDesc nextSkillDesc = CsvLoader.GetRecordSkillDesc(nextJin.skillId);
            m_upgradeEffectInfo.text = nextSkillDesc.desc;//这的效果是下一个锦囊的效果
        }
        else
        {
            m_upgradeEffectInfo.text = string.Empty;
        }
        //level-----
        m_jinNangEffectInfo.text = curSkillDesc.desc;
        //dragonball-----
        JingNangGroup jingNangGroup = CsvLoader.GetRecordJingNangGroup(curJinNang.groupid);
        bool canUp = true;
        int index = 0;

        // The row prefab is loaded once per refresh and cloned for each shown row.
        GameObject dragonBallPrefab = RENNOTIA.CoreEntry.gResLoader.Load(JinDragonBallBarPath) as GameObject;
        UIWidget widget = dragonBallPrefab.GetComponent<UIWidget>();
        // Row pitch is the prefab height plus 6 of spacing. With a height of 80 the pitch is 86,
        // so rows sit at y = 0, -86, -172.
        float itemHeight = widget.height + 6;
        // Old rows are removed first so that rows from an earlier enable do not pile up under the
        // parent.
        UiUtil.ClearAllChild(m_dragonBallsParent.transform);
        for (int i = 0; i < jingNangGroup.dragonBallType.Length; i++)
        {
            int dragonType = jingNangGroup.dragonBallType[i];
            ItemDesc item = RENNOTIA.JinNangMgr.Instance.GetDragonBallByType(dragonType);
            // A type for which JinNangMgr returns no dragon ball gets no row. Index only moves
            // forward for rows that are shown, so the list has no gaps.
            if (item == null)
            {
                canUp = false;
            }
            else
            {
                GameObject go = Instantiate(dragonBallPrefab) as GameObject;
                JinNangDrogBarItem jdi = go.GetComponent<JinNangDrogBarItem>();
                jdi.setJinNangData(item);
                jdi.m_btnObject.SetActive(false);//把强化按钮禁掉

                NGUITools.SetChild(m_dragonBallsParent.gameObject, go);

                go.transform.localPosition = new Vector3(0, -itemHeight * index, 0);
                index++;
                // The parent height grows with each added row. The cast truncates itemHeight
                // before the multiply: a pitch of 86 gives 258 after three rows.
                m_dragonBallsParent.height = (int)itemHeight * index;

            }
        }
    }
    //共用group,level+1时  获取下一个锦囊
    JingNang getNextRecord(JingNang old)
    {
        // Scans the whole JingNang table and returns the first record in the same group whose
        // quality is exactly one higher. It returns null if none exists.
        CsvTable file = CsvMgr.Instance.loadFile("JingNang");
        for (int i = 0; i < file.mList.Count; i++)
        {
            JingNang temp = file.mList[i] as JingNang;
            if (temp.groupid == old.groupid && temp.quality == old.quality + 1)
            {
                return temp;
            }
        }
        return null;
    }
    public void OnClose()
    {
        // Only hides the dialog; CurJinNang keeps its value for the next enable.
        this.gameObject.SetActive(false);

    }
}
