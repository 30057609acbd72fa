/*
 * Row of the guild ranking list. Awake runs the base setup and then finds the four labels under
 * the row. Show writes the guild name, leader, total power and level, and colours all four labels
 * by rank. Ranks 1 to 3 each get their own colour. Other ranks use white for name and level and
 * ColorDefault for leader and power.
 */
using UnityEngine;

public class RannkArmyChildItem : BaseRankChild {
    UILabel ArmyNameLabel;
    UILabel LeaderNameLabel;
    UILabel ForceLabel;
    UILabel LevelLabel;

    /// <summary>
    /// These fields are public, so values set in the Inspector replace these initialisers.
    /// </summary>
    public Color Color1 = new Color(0.9137255f, 0.6f, 0.14117648f);
    public Color Color2 = new Color(222.0f / 255, 66.0f / 255, 221.0f / 255);
    public Color Color3 = new Color(0.18039216f, 0.73333335f, 0.9882353f);
    public Color ColorDefault = new Color(0.68235296f, 0.8f, 1f);

    public override void Awake()
    {
        base.Awake();

        ArmyNameLabel = transform.FindChild("LabelBg/Label_Name").GetComponent<UILabel>();
        LeaderNameLabel = transform.FindChild("Label_LeaderName").GetComponent<UILabel>();
        ForceLabel = transform.FindChild("Label_Force").GetComponent<UILabel>();
        LevelLabel = transform.FindChild("LabelBg/Label_LV").GetComponent<UILabel>();
    }

    public void Show(RENNOTIA.MsgData_stGuildItem pageInfo)
    {
        // The base class draws the rank number; the message's rank is cast to int for it.
        ShowRankNum((int)pageInfo.rank);

        if (pageInfo.rank == 1)
        {
            ArmyNameLabel.color = Color1;
            LeaderNameLabel.color = Color1;
            ForceLabel.color = Color1;
            LevelLabel.color = Color1;
        }
        else if (pageInfo.rank == 2)
        {
            ArmyNameLabel.color = Color2;
            LeaderNameLabel.color = Color2;
            ForceLabel.color = Color2;
            LevelLabel.color = Color2;
        }
        else if (pageInfo.rank == 3)
        {
            ArmyNameLabel.color = Color3;
            LeaderNameLabel.color = Color3;
            ForceLabel.color = Color3;
            LevelLabel.color = Color3;
        }
        else
        {
            // Every branch sets all four colours, so a row that is shown again never keeps the
            // colour of an earlier rank.
            ArmyNameLabel.color = Color.white;
            LeaderNameLabel.color = ColorDefault;
            ForceLabel.color = ColorDefault;
            LevelLabel.color = Color.white;
        }

        ArmyNameLabel.SetText(pageInfo.guildname);
        LeaderNameLabel.SetText("团长:" + pageInfo.leadername);
        ForceLabel.SetText("总战力:  " + pageInfo.maxpower);
        LevelLabel.SetText("Lv." + pageInfo.level);
    }
}
