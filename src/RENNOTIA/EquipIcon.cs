/*
 * Equipment slot icon. Awake finds its parts by child name unless they were assigned already.
 * SetEquipIcon fills the icon, quality frame and quality effect, plus a label whose content
 * depends on EquipDataMgr.EquipOperateType.
 */
using UnityEngine;
using RENNOTIA;

namespace RENNOTIA
{
public class EquipIcon : MonoBehaviour
{
    public UIToggle mToggle;
    public UISprite mIcon;
    public UISprite mQuality;
    public UISprite mSel;
    public UILabel mType;
    //信息提示
    public UISprite mHint;

    public UILabel mCultivateInfo;            // 装备修为等级
    public UISprite mSpriteCultivateInfo;            // 装备修为等级背板
    public GameObject mSuitEffectContainer;           // 套装特效容器

    //////////////////////////////////////////////////////////////////////////
    //初始化
    void Awake()
    {
        // A preassigned mToggle is taken to mean that all references are wired, so no lookup runs.
        if (mToggle != null)
        {
            return;
        }
        mToggle = gameObject.GetComponent<UIToggle>();
        // The quality frame is the sprite on this object itself.
        mQuality = gameObject.GetComponent<UISprite>();

        Transform t = transform.FindChild("icon");
        mIcon = t.GetComponent<UISprite>();

        Transform tSel = transform.FindChild("selv");
        mSel = tSel.GetComponent<UISprite>();

        //类型
        Transform typeText = transform.FindChild("Label");
        // Label, hint, cultivate info and effect container are optional children, and a missing
        // one leaves its field null.
        if (typeText)
            mType = typeText.GetComponent<UILabel>();

        Transform hitText = transform.FindChild("SpriteHint");
        if (hitText)
            mHint = hitText.GetComponent<UISprite>();



        Transform cultivateInfo = transform.FindChild("Sprite/cultivateInfo");
        if (cultivateInfo)
        {
            mCultivateInfo = cultivateInfo.GetComponent<UILabel>();
        }
        Transform spriteCultivateInfo = transform.FindChild("Sprite");
        if (spriteCultivateInfo)
        {
            mSpriteCultivateInfo = spriteCultivateInfo.GetComponent<UISprite>();
        }
        Transform suitEffectContainer = transform.FindChild("effectcontainer");
        if (suitEffectContainer)
        {
            mSuitEffectContainer = suitEffectContainer.gameObject;
        }
    }
    //////////////////////////////////////////////////////////////////////////
    //设置装备子节点现实及隐藏
    public void SetEquipIcon(ulong index)
    {
        // Awake is run by hand when mToggle is still null, for example when this is called before
        // Unity has run Awake.
        if (mToggle == null)
        {
            Awake();
        }
        ItemDataInfo info = BagMgr.Instance.GetItemByIndex(index);

        // An empty slot clears only the icon sprite, so the quality frame, effect and label keep
        // their previous look.
        if (info == null)
        {
            mIcon.spriteName = string.Empty;
           
            return;
        }

        ItemCommonFunc.SetIconBySplitName(ref mIcon, info.ItemIcon);
        ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, info);

        // Any earlier quality effect is removed so that effects don't pile up when the icon is
        // reused.
        Transform quaeff = transform.FindChild("QualityEffect");
        if (quaeff != null)
        {
            NGUITools.Destroy(quaeff.gameObject);
            quaeff = null;
        }

        // Quality above 1 gets an effect. The quality id maps to a name that selects the effect
        // resource, and the same name, parsed as an integer, selects the tint color.
        if (info.ItemQuality > 1)
        {
            GameObject obj = NGUITools.AddChild(this.gameObject, CoreEntry.gResLoader.LoadResource(ItemConstNameMap.cEffectQuartyeEquipNameMap[ItemConstNameMap.cQuartyeEquipNameMap[info.ItemQuality]]) as GameObject);
            obj.name = "QualityEffect";
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            int Quality = int.Parse(ItemConstNameMap.cQuartyeEquipNameMap[info.ItemQuality]);
            obj.GetComponent<UITexture>().color = ItemConstNameMap.cQuartyCommonNameColorMap[(sbyte)Quality];
        }

        if (mCultivateInfo != null)
        {
            // Value 0 shows the equipment level, 1 the quality description and 2 the star level
            // with a plus sign; any other value leaves the text unchanged.
            switch(EquipDataMgr.EquipOperateType)
            {
                //强化
                case 0:
                    mCultivateInfo.text = info.ItemEquipAttr.mLevel.ToString();
                    break;
                //进阶
                case 1:
                    mCultivateInfo.text = ItemConstNameMap.cQuartyeEquipDescMap[info.ItemQuality];
                    break;
                //升级
                case 2:
                    mCultivateInfo.text = "+ " + info.ItemEquipAttr.mStarLevel.ToString();
                    break;
            }
        }
    }
    //设置节点选择状态
    public void SetSel()
    {
        if (mSel != null)
        {
            // The selection marker mirrors the toggle's current value.
            mSel.gameObject.SetActive(gameObject.GetComponent<UIToggle>().value);
        }
    }
 
}
}
