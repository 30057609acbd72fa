/*
 * Pools the three kinds of floating tips, one pool per SkillTipsType, each under this object.
 * GetSkillTips takes an active tip from the matching pool, loading its prefab on each call.
 * RecoverTips returns a tip to its pool, and DelSkillTipsOfTran returns all tips attached to a
 * given unit. The static Instance is set while the manager is enabled and cleared when it is
 * disabled, and both events clear all active tips.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class SkillTipsMgr : MonoBehaviour {

    public static SkillTipsMgr Instance;

    private TempListItemPool<SkillTips> mTempAISkillTipsGroup = new TempListItemPool<SkillTips>();
    private TempListItemPool<SkillTips> mTempBUffSkillTipsGroup = new TempListItemPool<SkillTips>();
    private TempListItemPool<SkillTips> mTempDropExpTipsGroup = new TempListItemPool<SkillTips>();

    private GameObject AISkillTipsRes
    {
        get { return CoreEntry.gResLoader.Load("UI/Prefabs/fightCombo/AIEventTalk") as GameObject; }
    }

    private GameObject BuffTipsRes
    {
        get {  return Bundle.AssetBundleLoadManager.Instance.LoadPrefab("UI/Prefabs/fightFlyText/BuffTips") as GameObject; }
    }

    private GameObject DropExpTipsRes
    {
        get { return CoreEntry.gResLoader.Load("UI/Prefabs/fightDrop/DropExpTips") as GameObject; }
    }

    /// <summary>
    /// Only AI talk tips get their local position, rotation and scale reset. Other types keep
    /// whatever placement the pool gives them. A type not listed returns null.
    /// </summary>
    public SkillTips GetSkillTips(SkillTipsType tipsType)
    {
        SkillTips tipsItem = null;
        switch (tipsType)
        {
            case SkillTipsType.AIEventTalk:
                tipsItem = mTempAISkillTipsGroup.GetActiveItem(this.gameObject, AISkillTipsRes,true);
                tipsItem.transform.localPosition = new Vector3(0, 36, 0);
                tipsItem.transform.localRotation = new Quaternion(0, 0, 0, 1);
                tipsItem.transform.localScale = new Vector3(1, 1, 1);
                break;
            case SkillTipsType.BuffTips:
                tipsItem = mTempBUffSkillTipsGroup.GetActiveItem(this.gameObject, BuffTipsRes, true);
                break;
            case SkillTipsType.DropExpTips:
                tipsItem = mTempDropExpTipsGroup.GetActiveItem(this.gameObject, DropExpTipsRes, true);
                break;
        }
        return tipsItem;
    }
    /// <summary>
    /// Tips are matched against the unit's "E_top" child, which must be the transform passed to
    /// SetOwner.
    /// </summary>
    public void DelSkillTipsOfTran(Transform tt)
    {
        Transform tipsTran = tt.transform.FindChild("E_top");
        
        RecoverItem(mTempAISkillTipsGroup.ActiveItemGroup, tipsTran, SkillTipsType.AIEventTalk);
        RecoverItem(mTempBUffSkillTipsGroup.ActiveItemGroup, tipsTran, SkillTipsType.BuffTips);
        RecoverItem(mTempDropExpTipsGroup.ActiveItemGroup, tipsTran, SkillTipsType.DropExpTips);
    }

    void RecoverItem(List<SkillTips> tipsGroup, Transform tipsTran, SkillTipsType tipsType)
    {
        // Walks the list backwards, which keeps the unvisited indices valid if recovering removes
        // entries from it.
        for (int i = tipsGroup.Count - 1; i >= 0; i--)
        {
            if (tipsGroup[i].GetOwner() == tipsTran)
            {
                RecoverTips(tipsGroup[i], tipsType);
            }
        }
    }

    void OnEnable()
    {
        Instance = this;
        DestroyAllChild();
    }

    void OnDisable()
    {
        Instance = null;
        DestroyAllChild();
    }

    void DestroyAllChild()
    {
        mTempAISkillTipsGroup.CleanUpActiveItem(true);
        mTempBUffSkillTipsGroup.CleanUpActiveItem(true);
        mTempDropExpTipsGroup.CleanUpActiveItem(true);
    }

    /// <summary>
    /// The type picks the pool, so a tip must be recovered with the type it was taken under.
    /// </summary>
    public void RecoverTips(SkillTips tips, SkillTipsType tipsType)
    {
        switch (tipsType)
        {
            case SkillTipsType.DropExpTips:
                mTempDropExpTipsGroup.RecoverActiveItem(tips, true);            
                break;
            case SkillTipsType.AIEventTalk:
                mTempAISkillTipsGroup.RecoverActiveItem(tips, true);
                break;
            case SkillTipsType.BuffTips:
                mTempBUffSkillTipsGroup.RecoverActiveItem(tips, true);
                break;
        }
    }

}
