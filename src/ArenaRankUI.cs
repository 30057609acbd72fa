/*
 * Builds the arena leaderboard from ArenaMgr's rank list each time the panel is enabled, then
 * plays the scale-in tween. Each entry becomes a RankItem row with rank, level, power, name,
 * avatar and team icons. Actors whose id falls within the robot table take their team from robot
 * config; the others take it from the view data cached in ArenaMgr.ViewDict. The row and its
 * avatar sprite are both named after the actor id, which OnHeadClick uses to find the row again
 * and open ArenaTeamViewUI with its labels and a rebuilt hero list. Returning tweens out, then
 * hides the dialog by name through MainPanelMgr.
 */
using UnityEngine;

//显示排行榜
public class ArenaRankUI : PanelBase
{
    public GameObject m_SmallBG;
    public UIGrid m_GridRankList;
    public UILabel m_LabelRank;

    void OnEnable()
    {
        // Rows are built before the tween starts, so the list is already filled while it scales
        // in.
        UpdateRankList();
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    void OnShowFinish(GameObject obj)
    {

    }

    public void OnRenturnClick()
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("ArenaRankUI");
    }

    void UpdateRankList()
    {
        m_LabelRank.text = "您的排名: " +RENNOTIA.MainRole.Instance.skyladderCurrentRank.ToString();
        // The list is rebuilt on every enable, so earlier rows are destroyed first.
        m_GridRankList.DestroyAll();
        for (int i = 0; i < RENNOTIA.ArenaMgr.Instance.m_RankListData.count; i++)
        {
            RENNOTIA.MsgData_stSkyLadderActor data = RENNOTIA.ArenaMgr.Instance.m_RankListData.szActor[i];
            GameObject item = NGUITools.AddChild(m_GridRankList.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/RankItem") as GameObject);
            // The row is named by actor id so that OnHeadClick can find it with FindChild.
            item.name = data.actorid.ToString();
            RankItem rankItem = item.GetComponent<RankItem>();
            rankItem.m_LabelRank.text = data.index.ToString();
            rankItem.m_LabelLevel.text = "Lv. " + data.level.ToString();
            rankItem.m_LabelPower.text = data.power.ToString();
            rankItem.m_LabelName.text = data.name;
            if (data.sex == 0)
                rankItem.m_SpriteIcon.spriteName = "ZY_tx2";
            else
                rankItem.m_SpriteIcon.spriteName = "ZY_tx1";
            Configs.Card card = null;
            Configs.CreatureDesc creature = null;
            Configs.CreatureDisplayDesc creatureDisp = null;
            
            // Ids up to the robot table's row count count as robots; with 100 robot rows, ids 1 to
            // 100 read robot config and 101 upward read ViewDict.
            if (data.actorid < CsvMgr.Instance.loadFile("robot").mList.Count+1)
            {
                Configs.robot info = Configs.CsvLoader.GetRecordrobot(data.actorid);
                if (info == null)
                {
                    // continue skips the rest of this iteration, so the row stays in the grid with
                    // no team icons, no rank badge handling and no avatar click handler.
                    continue;
                }
                // Exactly three cards are read, so cardId and starlevel must each hold at least
                // three entries.
                for (int k = 0; k < 3; k++)
                {
                    card = Configs.CsvLoader.GetRecordCard(info.cardId[k]);
                    if (card == null)
                    {
                        continue;
                    }
                    creature = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
                    creatureDisp = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                    GameObject team = NGUITools.AddChild(rankItem.m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem") as GameObject);
                    ArenaTeamItem teamIcon = team.GetComponent<ArenaTeamItem>();
                    RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref teamIcon.m_SpriteIcon, creatureDisp.headIcon);
                    // The quality sprite is named by quality plus one; for example, quality 2
                    // gives sprite "3".
                    teamIcon.m_SpriteQuality.spriteName = (card.quality + 1).ToString();
                    // The awakening label shows only from star level 8, and for robots its text is
                    // always "0".
                    teamIcon.m_JuexingLevel.gameObject.SetActive(info.starlevel[k] >= 8);
                    teamIcon.m_JuexingLevel.text = "0";
                }
            }
            else
            {
                if (!RENNOTIA.ArenaMgr.Instance.ViewDict.ContainsKey((uint)data.actorid))
                {
                    // As with robots, an actor with no cached view data keeps its row but gets no
                    // icons, badge or click handler.
                    continue;
                }
                RENNOTIA.MsgData_sActorViewActorData info = RENNOTIA.ArenaMgr.Instance.ViewDict[(uint)data.actorid];
                for (int k = 0; k < info.pets.Count; k++)
                {
                    card = Configs.CsvLoader.GetRecordCard(info.pets[k].petid);
                    if (card == null)
                    {
                        continue;
                    }
                    creature = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
                    creatureDisp = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);

                    byte[] teamPos = RENNOTIA.NetLogicGame.Instance.getTeamPos(info.pets[k].teamlist);
                    // Only pets whose first team-position byte is at least 1 get an icon.
                    if (teamPos[0] < 1)
                    {
                        continue;
                    }

                    GameObject team = NGUITools.AddChild(rankItem.m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem") as GameObject);
                    ArenaTeamItem teamIcon = team.GetComponent<ArenaTeamItem>();
                    RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref teamIcon.m_SpriteIcon, creatureDisp.headIcon);
                    teamIcon.m_SpriteQuality.spriteName = (card.quality + 1).ToString();
                    teamIcon.m_JuexingLevel.gameObject.SetActive(info.pets[k].star >= 8);
                    teamIcon.m_JuexingLevel.text = info.pets[k].juexinglevel.ToString();
                }
            }

            // Ranks 1 to 3 hide the number label and show a badge sprite instead, while higher
            // ranks show the number.
            if (data.index < 4)
            {
                rankItem.m_LabelRank.gameObject.SetActive(false);
                rankItem.m_SpriteTag.gameObject.SetActive(true);
                if (data.index == 1)
                    rankItem.m_SpriteTag.spriteName = "JJC-phb_N1";
                if (data.index == 2)
                    rankItem.m_SpriteTag.spriteName = "JJC-phb_N2";
                if (data.index == 3)
                    rankItem.m_SpriteTag.spriteName = "JJC-phb_N3";
            }
            else
            {
                rankItem.m_LabelRank.gameObject.SetActive(true);
                rankItem.m_SpriteTag.gameObject.SetActive(false);
            }
            // The avatar sprite also carries the actor id, because the click handler receives only
            // this object.
            rankItem.m_SpriteIcon.gameObject.name = data.actorid.ToString();
            UIEventListener.Get(rankItem.m_SpriteIcon.gameObject).onClick = OnHeadClick;
        }
        // The grid is laid out once, after every row has been added.
        m_GridRankList.Reposition();
    }

    void OnHeadClick(GameObject obj)
    {
        // The clicked object's name is the actor id set in UpdateRankList; a name that is not a
        // number makes int.Parse throw.
        int id = int.Parse(obj.name);
        ArenaTeamViewUI teamView = MainPanelMgr.Instance.ShowDialog("ArenaTeamViewUI") as ArenaTeamViewUI;
        // Finds the row by the same id, and its labels are copied into the popup.
        RankItem item = m_GridRankList.gameObject.transform.FindChild(obj.name).GetComponent<RankItem>();
        CsvTable tb = CsvMgr.Instance.loadFile("robot");
        teamView.m_LabelName.text = item.m_LabelName.text;
        teamView.m_LabelLevel.text = item.m_LabelLevel.text;
        teamView.m_LabelRank.text = item.m_LabelRank.text;
        teamView.m_LabelPower.text = item.m_LabelPower.text;
        teamView.m_SpriteIcon.spriteName = item.m_SpriteIcon.spriteName;
        teamView.m_GridHeroes.DestroyAll();
        Configs.Card card = null;
        Configs.CreatureDesc creature = null;
        Configs.CreatureDisplayDesc creatureDisp = null;
        // Same robot test as UpdateRankList. Only rows whose robot record or ViewDict entry was
        // found there got this handler, so these lookups find them for clicks from the list.
        if (id < tb.mList.Count+1)
        {
            Configs.robot info = Configs.CsvLoader.GetRecordrobot(id);
            for (int k = 0; k < 3; k++)
            {
                card = Configs.CsvLoader.GetRecordCard(info.cardId[k]);
                if (card == null)
                {
                    continue;
                }
                creature = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
                creatureDisp = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                GameObject team = NGUITools.AddChild(teamView.m_GridHeroes.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ViewHeroItem") as GameObject);
                ViewHeroItem teamIcon = team.GetComponent<ViewHeroItem>();
                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref teamIcon.m_SpriteIcon, creatureDisp.headIcon);
                teamIcon.m_LabelName.text = card.name;
                // starlevel must be at least 1, because the colour table is indexed by star level
                // minus one; star 3 uses colorStarLevel[2], quality sprite "4" and slider value 3.
                teamIcon.m_LabelName.color = NGUIMath.UIntToColor(RENNOTIA.AttrViewUtil.colorStarLevel[info.starlevel[k] - 1]);
                teamIcon.m_SpriteQuality.spriteName = (info.starlevel[k] + 1).ToString();
                teamIcon.m_SliderStars.CurValue = info.starlevel[k];
            }
        }
        else
        {
            RENNOTIA.MsgData_sActorViewActorData info = RENNOTIA.ArenaMgr.Instance.ViewDict[(uint)id];
            for (int k = 0; k < info.pets.Count; k++)
            {
                card = Configs.CsvLoader.GetRecordCard(info.pets[k].petid);
                if (card == null)
                {
                    continue;
                }
                creature = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
                creatureDisp = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                // As in the list, pets whose first team-position byte is below 1 are left out.
                byte[] teamPos = RENNOTIA.NetLogicGame.Instance.getTeamPos(info.pets[k].teamlist);
                if (teamPos[0] < 1)
                {
                    continue;
                }
                GameObject team = NGUITools.AddChild(teamView.m_GridHeroes.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ViewHeroItem") as GameObject);
                ViewHeroItem teamIcon = team.GetComponent<ViewHeroItem>();
                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref teamIcon.m_SpriteIcon, creatureDisp.headIcon);
                teamIcon.m_LabelName.text = card.name;
                teamIcon.m_LabelName.color = NGUIMath.UIntToColor(RENNOTIA.AttrViewUtil.colorStarLevel[info.pets[k].star - 1]);
                teamIcon.m_SpriteQuality.spriteName = (info.pets[k].star + 1).ToString();
                teamIcon.m_SliderStars.CurValue = info.pets[k].star;
            }
        }
        teamView.m_GridHeroes.Reposition();
    }
}
