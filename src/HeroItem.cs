/*
 * Fills one challenge entry from config tables and forwards its fight button to the enclosing
 * DialogWangZheDetail. setID reads the challenge record, shows its quality as stars, and uses the
 * creature and card records for the name, frame and head icon. It then hands the two reward
 * item/count pairs to the two HeroDropItem slots.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class HeroItem : MonoBehaviour
{

    public UISprite m_headIcon;
    public UISprite m_frame;
    public UILabel m_heroName;
    public GameObject m_grayColorObject;
    public HeroDropItem[] mDropItem;
    public int m_heroID;
    public UIButton m_btnFight;
    public UIStarProgress m_progress;

    public void setID(int id)
    {
        m_heroID = id;


        var pTempData = CsvLoader.GetRecordWangzhebayeChallenge(id);

        // Quality is clamped for display, so 5 shows 3 stars and 0 shows 1.
        int star = Mathf.Clamp(pTempData.quality, 1, 3);
        m_progress.SetCurValue(star);

        var creature = CsvLoader.GetRecordCreatureDisplayDesc(pTempData.creatureID);
        // A missing creature or card record returns early, after m_heroID and the stars are
        // already updated but before the name, icon, rewards and button binding.
        if(creature == null)
        {
            LogMgr.UnityError(" 配置表  CreatureDisplayDesc 找不到ID!  creatureID:"+ pTempData.creatureID);
            return;
        }

        var pCard = CsvLoader.GetRecordCard(pTempData.cardID);
        if (pCard == null)
            return;
        // Card quality q picks colour entry q-1 and frame sprite "q+1", so quality 2 uses entry 1
        // and sprite "3".
        m_heroName.text = AttrViewUtil.strColorStarLevel[pCard.quality - 1] + creature.name;

        m_frame.spriteName = (pCard.quality + 1).ToString();
        ItemCommonFunc.SetIconBySplitName(ref m_headIcon, creature.headIcon);
        mDropItem[0].SetItem((int)pTempData.itemID, (int)pTempData.itemCnt, string.Empty);
        mDropItem[1].SetItem((int)pTempData.itemID1, (int)pTempData.itemCnt1,"cir");

        UIEventListener.Get(m_btnFight.gameObject).onClick = onBtnClick;
    }

    public void setGray(bool isGray)
    {
        m_grayColorObject.SetActive(isGray);

    }

    public void onBtnClick(GameObject go)
    {
        DialogWangZheDetail parentWindow = NGUITools.FindInParents<DialogWangZheDetail>(gameObject);
        parentWindow.onBtnFight(m_heroID);
    }

}
