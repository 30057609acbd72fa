/*
 * Decides whether red-dot hints show for a card's equipment. Each per-slot check first applies a
 * player-level gate. It then resolves the card's equipped bag index for slot 0–3 to an item and
 * tests costs against gold and bag counts. The aggregate methods try advance, strengthen and
 * upgrade in that order and stop at the first that passes.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class EquipCheck
{
    /// <summary>
    /// Created on first access to Instance and reused afterwards.
    /// </summary>
    static EquipCheck s_instance ;
    
    public static EquipCheck Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new EquipCheck();
            }
            return s_instance;
        }
    }
    /// <summary>
    /// 检查卡牌总共展望是否由红点
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsCardInfoHint(int resId,int num)
    {
        // Checks only equipment slot num, while ISCardTermHint runs the same three checks over all
        // four slots.
        bool isShow = false;
        //总共的红点
        if (EquipCheck.Instance.ISCanJinjie(resId,num))
        {
            isShow = true;
            return isShow;
        }
        if (EquipCheck.Instance.IsCanStrong(resId,num))
        {
            isShow = true;
            return isShow;
        }
        //升级
        if (EquipCheck.Instance.ISCanUpgrade(resId,num))
        {
            isShow = true;
            return isShow;
        }
        else
        {
            return isShow;
        }
    }
    public bool ISCardTermHint(int resId)
    {
        // Returns true as soon as any slot passes advance, then strengthen, then upgrade.
        bool isShow = false;
        //检查该卡牌是否可以进阶
        if (EquipCheck.Instance.ISCanJinjie(resId))
        {
            isShow = true;
            return isShow;
        }
        //检查该卡牌是否可以强化
        if (EquipCheck.Instance.IsCanStrong(resId))
        {
            isShow = true;
            return isShow;
        }
        //检查该卡牌可否升级
        if (EquipCheck.Instance.ISCanUpgrade(resId))
        {
            isShow = true;
            return isShow;
        }
        else
        {
            return isShow;
        }        
    }
    /// <summary>
    /// 检查主界面总上阵显示情况
    /// </summary>
    /// <returns></returns>
    public bool ISMainUIHint()
    {
        // Scans a copy of the default team, skips null entries, and stops at the first card with
        // any passing check.
        List<BaseAttr> cardList = new List<BaseAttr>(CardMgr.Instance.GetDefaultTeam());
        bool isShow = false;
        for (int i = 0; i < cardList.Count; i++)
        {
            BaseAttr info = cardList[i];
            if (info == null)
            {
                continue;
            }
            //检查该卡牌是否可以进阶
            if (EquipCheck.Instance.ISCanJinjie(info.ResID))
            {
                isShow = true;
                break;
            }
            //检查该卡牌是否可以强化
            if (EquipCheck.Instance.IsCanStrong(info.ResID))
            {
                isShow = true;
                break;
            }
            //检查该卡牌可否升级
            if (EquipCheck.Instance.ISCanUpgrade(info.ResID))
            {
                isShow = true;
                break;
            }

        }
       
        return isShow;

    }

    public bool IsCanStrong(int ResID)
    {
        // Slots 0 to 3 are tried in order, and one passing slot is enough.
        for (int i = 0; i < 4; i++)
        {
            if(IsCanStrong(ResID,i))
            {
                return true;
            }
            
        }
        return false;
    }
    /// <summary>
    /// 该装备是否可以强化
    /// </summary>
    /// <param name="resDI"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsCanStrong(int resDI,int num)
    {
        // Each per-slot check begins with a player-level gate from UIConfig. It then looks up the
        // item in the slot, and an empty slot yields false.
        if (UIConfig.LVL_Equip_QiangHua > MainRole.Instance.level)
        {
            return false;
        }
      
        BaseAttr bdef = CardMgr.Instance.getCard(resDI);
        ulong index = bdef.EquipArray[num];         
        ItemDataInfo item = null;

        BagMgr.Instance.GetItemByIndex(index,out item);
       
        if (item == null )
        {         
            return false;
        }

        EquipStrongDataInfo strongInfo = EquipStrongMgr.Instance.GetStrongDataInfo(item);
        if (strongInfo == null)
        {
            return false;
        }
        // The strengthen table must hold more entries than the current star level. The row at
        // mStarLevel + 1 supplies the gold, the material id and the material count, so star level
        // 2 reads row 3.
        if (strongInfo.mEquipDataInfo.Count <= item.ItemEquipAttr.mStarLevel)
        {
            return false;
        }
        int tempLv = item.ItemEquipAttr.mStarLevel + 1;
        int moneyConsumption = strongInfo.mEquipDataInfo[tempLv].moneyConsumption;
        //检查金钱是否足够
        if (moneyConsumption > MainRole.Instance.money)
        {
            return false;
        }
        int itemid = strongInfo.mEquipDataInfo[tempLv].itemid;
        int itemNum = strongInfo.mEquipDataInfo[tempLv].itemNum;
        
        if (itemNum > BagMgr.Instance.GetItemCountByItemID(itemid))
        {
            return false;         
        }
        return true;
    }
    /// <summary>
    /// 是否可以进阶
    /// </summary>
    public bool ISCanJinjie(int resDI)
    {
        for (int i = 0; i < 4; i++)
        {
            if(ISCanJinjie(resDI,i))
            {
                return true;
            }
            
        }
        return false;
    }
    /// <summary>
    /// 是否能进阶
    /// </summary>
    /// <param name="resDI"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool ISCanJinjie(int resDI,int num)
    {
        if (UIConfig.LVL_Equip_JinJie > MainRole.Instance.level)
        {
            return false;
        }
        BaseAttr bdef = CardMgr.Instance.getCard(resDI);
        ulong index = bdef.EquipArray[num];


        ItemDataInfo item = BagMgr.Instance.GetItemByIndex(index);
        if (item == null)
        {          
            return false;
        }
        
        // Purple-quality equipment never reports as advanceable here.
        if (item.ItemQuality == (int)ItemQuality.ItemQualityPurple)
        {           
            return false;
        }
        //到进阶配置表里检查
        //找到进阶配置表
        Configs.EquipJinjie record = Configs.CsvLoader.GetRecordEquipJinjie(item.ItemID);
        if (record == null)
        {
            LogMgr.UnityError("请检查进阶表 itemid: " + item.ItemID);
            return false;
        }

        // The card's own level, not the player's, must reach the record's rolelevel.
        if (bdef.Level < record.rolelevel)
        {            
            return false;
        }
        //材料是否足够
        for (int i = 0; i < record.needitemid.Length; i++)
        {
            // A zero id is skipped, so unused material columns do not block advancing.
            if (record.needitemid[i] == 0)
            {
                continue;
            }

            int itemId = record.needitemid[i];

            ItemDataInfo info = BagMgr.GetItemFromItemDescConfig(itemId);
            // If an id has no item description, the error is logged and the loop stops. The
            // remaining materials then go unchecked and the method returns true.
            if (info == null)
            {
                LogMgr.UnityError("检查进阶配置");
                break;
            }

            int owndNum = BagMgr.Instance.GetItemCountByItemID(itemId);

            // needitemnum is read at the same position i as needitemid.
            if (record.needitemnum[i] > owndNum)
            {                
                return false;
            }           
        }      
        return true;
    }
    /// <summary>
    /// 能否升级
    /// </summary>
    /// <param name="resDI"></param>
    /// <returns></returns>
    public bool ISCanUpgrade(int resDI)
    {
        for (int i = 0; i < 4; i++)
        {
            if (ISCanUpgrade(resDI, i))
            {
                return true;
            }
        }
        return false;
    }

    public bool ISCanUpgrade(int resDI, int num)
    {
        if (UIConfig.LVL_Equip_Uprade > MainRole.Instance.level)
        {
            return false;
        }

        BaseAttr bdef = CardMgr.Instance.getCard(resDI);
        ulong index = bdef.EquipArray[num];

        ItemDataInfo item = BagMgr.Instance.GetItemByIndex(index);
        if (item == null)
        {
            return false;
        }
        // Equipment level is capped by the player's level, so upgrading is refused once the two
        // are equal.
        int level = item.ItemEquipAttr.mLevel;


        //如果达到当前角色等级不给升级
        if (level >= MainRole.Instance.level)
        {
            return false;
        }

        //消耗的金币
        EquipUpDataInfo info = EquipUpMgr.Instance.mDataDic[bdef.CardRecord.cardJob];
        if (info.mEquipDataInfo.Count >= (item.ItemEquipAttr.mLevel + 1))
        {
            //检查金钱能否升级
            if (info.mEquipDataInfo[item.ItemEquipAttr.mLevel + 1].moneyConsumption > MainRole.Instance.money)
            {
                return false;
            }
        }
        else
        {
            return false;
        }


        return true;
    }
  

}
