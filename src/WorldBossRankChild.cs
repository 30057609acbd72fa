/*
 * Fills one damage-ranking row from a ranking page entry: name, param5 in the union label, power,
 * damage from Point, and the rank number from index.
 */
using UnityEngine;
using RENNOTIA;

public class WorldBossRankChild : BaseRankChild
{
    public UILabel NameLabel;
    public UILabel UnionNameLabel;
    public UILabel ForceLabel;
    public UILabel HurtLabel;

    public void Show(MsgData_sRankingPageInfo pageInfo)
    {
        CommonTools.SetText(NameLabel, pageInfo.name);
        CommonTools.SetText(UnionNameLabel, pageInfo.param5);
        CommonTools.SetText(ForceLabel, "战斗力:" + pageInfo.power.ToString());
        CommonTools.SetText(HurtLabel, "伤害输出:" + pageInfo.Point.ToString());
        ShowRankNum(pageInfo.index);
    }
}
