/*
 * Groups several equipment UI pieces: a label pop effect run as coroutines, a set of references
 * for one role equipment slot, three suit panels, and a label that slides and then hides itself.
 * Each suit panel reads the current card and asks EquipSuitMgr for a two-element master array,
 * used as the reached tier and the next tier. It fills its labels from that array and lists the
 * card's first four equipment slots. Clicking a slot stores its index in EquipDataMgr.SelIndex and
 * switches from the suit dialog to the equipment main panel. The panels differ in their master
 * table and in which item value drives the progress bar.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;
using System.Collections.Generic;

public class NumberEffect:MonoBehaviour {
    /// <summary>
    /// Resource path of the prefab that carries this label effect.
    /// </summary>
    public static string NumberEffectPrefab = "UI/Prefabs/Equip/LabelNumberEffect";
	/// <summary>
	/// Runs as a coroutine. The label starts at scale zero, grows to 0.5 within 0.2 s and holds
	/// until 0.6 s. It then shrinks to 0.4 over 0.4 s and is deactivated 0.5 s later, about 1.1 s
	/// in all.
	/// </summary>
	public IEnumerator startEffect(){
        UILabel label = this.gameObject.GetComponent<UILabel>();
        label.depth = 30;
        label.alignment = NGUIText.Alignment.Center;
        label.pivot = UIWidget.Pivot.Center;

        this.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);


		TweenScale.Begin (this.gameObject, 0.2f, new Vector3(0.5f,0.5f,0.5f));


		yield return new WaitForSeconds (0.6f);


		TweenScale.Begin (this.gameObject, 0.4f, new Vector3(0.4f,0.4f,0.4f));

		yield return new WaitForSeconds(0.5f);

		this.gameObject.SetActive (false);
        
	}

	public IEnumerator startSuitEffect(){


		UILabel label = this.gameObject.GetComponent<UILabel> ();
		label.depth = 30;
		label.alignment = NGUIText.Alignment.Center;
		label.pivot = UIWidget.Pivot.Center;
		string labelStr = label.text;
		// The text is blanked for 1.6 s and then restored, so this variant appears later than
		// startEffect. The rest of the sequence matches, with a 1.5 s final wait, about 3.7 s in
		// all.
		label.text ="      ";
		yield return new WaitForSeconds (1.6f);
		label.text = labelStr;
		this.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);


		TweenScale.Begin (this.gameObject, 0.2f, new Vector3(0.5f,0.5f,0.5f));


		yield return new WaitForSeconds (0.6f);


		TweenScale.Begin (this.gameObject, 0.4f, new Vector3(0.4f,0.4f,0.4f));

		yield return new WaitForSeconds(1.5f);

		this.gameObject.SetActive (false);

	}

	void OnDisable(){

        
		this.gameObject.SetActive (false);
	}
}
namespace RENNOTIA {
    /// <summary>
    /// Holds the sprites and labels of one equipment slot and has no behaviour of its own.
    /// </summary>
    public class RoleEquipItem:MonoBehaviour {
        public UISprite mIcon;
        public UISprite mQuality;
        public UISprite mHint;
        public UILabel mtype;
        public UISprite mtypeBg;
        public UILabel mLockLevel;

        //特效更新
        public GameObject mSuitEffectContainer;

    }
}
public class SubQualitySuitPanel : MonoBehaviour {
    public qualitySuitItem[] mItems;
    public UILabel mCurLevelTitle;
    public UILabel mCurlevelattr;
    public UILabel mCurproperty;
    public UILabel mCextconditionattr;

    public UILabel mNextlevelattr;
    public UILabel mNextproperty;
    public UILabel mNextconditionattr;


    // Use this for initialization
    void Awake () {
        for (int i = 0; i < mItems.Length; i++)
        {
            // Registered in Awake, which runs once per component, so re-enabling the panel does
            // not add the handler twice.
            UIEventListener.Get(mItems[i].gameObject).onClick += onItemClick;
        }
    }

    void OnEnable()
    {
        // Rebuilt on every enable, so the panel reflects the card selected at that moment.
        ShowDataInfo();
    }

    void onItemClick(GameObject obj) { 
        qualitySuitItem item = obj.GetComponent<qualitySuitItem>();
        // Clicks are ignored unless a card is currently selected.
        if (!WujiangEquipBingshuContain.HasCurrentSelectCard())
        {
            return;
        }
        // The slot index goes to EquipDataMgr.SelIndex, which EquipUpStarPanel.OnEquipChange uses
        // to pick the item in that slot.
        EquipDataMgr.SelIndex = item.mIndex;
        MainPanelMgr.Instance.HideDialog("EquipSuitPanel",true);
        MainPanelMgr.Instance.ShowPanel("EquipMainPanel",true);
    }

    void ShowDataInfo()
    {
        int equipId = EquipDataMgr.Instance.CurCardItemID;
        RENNOTIA.BaseAttr card = CardMgr.Instance.getCard(equipId);
        EquipQualityMaster[] tmpInfos = EquipSuitMgr.Instance.getQualityMaster(card);
        int curlevel = 0;
        int nextlevel = 0;
        int curqualityshow = 0;
        int nextqualityshow = 0;
        // Index 0 is read as the reached tier and index 1 as the next tier. A null entry leaves
        // its level and master level at 0.
        if (tmpInfos[0] != null)
        {
            curlevel = tmpInfos[0].levelUp;
            curqualityshow = tmpInfos[0].masterlevel;
        }
        if (tmpInfos[1] != null)
        {
            nextlevel = tmpInfos[1].levelUp;
            nextqualityshow = tmpInfos[1].masterlevel;
        }

        mCurLevelTitle.text = string.Format("装备品质大师{0}级",curqualityshow);
        mCurlevelattr.text = string.Format("{0}",curqualityshow);
        // Level 0 means no tier has been reached, so the literal lowest quality name is shown.
        // Otherwise the level, cast to sbyte, is the map key.
        if (curlevel != 0)
        {
            mCextconditionattr.text = string.Format("(全部装备品质{0})", ItemConstNameMap.cQuartyeEquipDescMap[(sbyte)curlevel]);
        }
        else
        {
            mCextconditionattr.text = string.Format("(全部装备品质{0})", "白色");
        }

        EquipSuitQualityDesc desc1 = new EquipSuitQualityDesc();
        desc1.mData = tmpInfos[0];
        if (desc1.mData != null)
        {
            mCurproperty.text = desc1.MakeAttrString("[aeccff]", "[aeccff]");
        }
        else {
            mCurproperty.text = "[aeccff]四件装备每品质提升一档，获得一次能力提升[-]";
        }


        mNextlevelattr.text = string.Format("{0}",nextqualityshow);
        desc1.mData = tmpInfos[1];
        if (desc1.mData != null)
        {
            mNextproperty.text = desc1.MakeAttrString("[aeccff]", "[aeccff]");
        }
        else
        {
            mNextproperty.text = "";
        }
       
        mNextconditionattr.text = string.Format("(全部装备品质{0})", ItemConstNameMap.cQuartyeEquipDescMap[(sbyte)nextlevel]);


        // Walks exactly four slots, so mItems and the card's EquipArray each need at least four
        // entries. Each slot is blanked first, so a slot whose bag index finds no item stays empty
        // after the log.
        for (int i = 0; i < 4; i++)
        {
            mItems[i].mIndex = i;
            mItems[i].mIcon.enabled = false;
            mItems[i].mQuality.enabled = false;
            mItems[i].mName.text = "";
            mItems[i].mQualityLabel.text = "";
            ulong index = card.EquipArray[i];
            ItemDataInfo tmpInfoByIndex = BagMgr.Instance.GetItemByIndex(index);
            if (tmpInfoByIndex == null)
            {
                LogMgr.UnityLog("数据错误,没找到该物品");
                continue;
            }
            mItems[i].mName.text = ItemCommonFunc.GetItemColorString(tmpInfoByIndex.Category, tmpInfoByIndex.ItemQuality) + tmpInfoByIndex.ItemName;
            ItemCommonFunc.SetIconBySplitName(ref mItems[i].mIcon, tmpInfoByIndex.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mItems[i].mQuality, tmpInfoByIndex);
            mItems[i].mQualityLabel.text = ItemConstNameMap.cQuartyeEquipDescMap[tmpInfoByIndex.ItemQuality];
        }
        
    }
}
public class SubStrongSuitPanel : MonoBehaviour {
    public upSuitItem[] mItems;
    public UILabel mCurLevelTitle;
    public UILabel mCurlevelattr;
    public UILabel mCurproperty;
    public UILabel mCextconditionattr;

    public UILabel mNextlevelattr;
    public UILabel mNextproperty;
    public UILabel mNextconditionattr;


    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            UIEventListener.Get(mItems[i].gameObject).onClick += onItemClick;
        }
    }

    void OnEnable()
    {
        ShowDataInfo();
    }

    void onItemClick(GameObject obj)
    {
        upSuitItem item = obj.GetComponent<upSuitItem>();
        if (!WujiangEquipBingshuContain.HasCurrentSelectCard())
        {
            return;
        }
        EquipDataMgr.SelIndex = item.mIndex;
        MainPanelMgr.Instance.HideDialog("EquipSuitPanel",true);
        MainPanelMgr.Instance.ShowPanel("EquipMainPanel",true);
    }

    void ShowDataInfo()
    {
        int equipId = EquipDataMgr.Instance.CurCardItemID;
        RENNOTIA.BaseAttr card = CardMgr.Instance.getCard(equipId);
        // Uses the same layout as the quality panel, but the tiers come from the strong-master
        // table and the condition texts show levelUp as a plain number.
        EquipStrongMaster[] tmpInfos = EquipSuitMgr.Instance.getStrongMaster(card);
        int curlevel = 0;
        int nextlevel = 0;
        int curqualityshow = 0;
        int nextqualityshow = 0;
        if (tmpInfos[0] != null)
        {
            curlevel = tmpInfos[0].levelUp;
            curqualityshow = tmpInfos[0].masterlevel;
        }
        if (tmpInfos[1] != null)
        {
            nextlevel = tmpInfos[1].levelUp;
            nextqualityshow = tmpInfos[1].masterlevel;
        }

        mCurLevelTitle.text = string.Format("装备强化大师[ffffff]{0}[-]级", curqualityshow);
        mCurlevelattr.text = string.Format("{0}", curqualityshow);
        
            mCextconditionattr.text = string.Format("(全部装备强化{0}级)", curlevel);
        

        EquipSuitStrongDesc desc1 = new EquipSuitStrongDesc();
        desc1.mData = tmpInfos[0];
        if (desc1.mData != null)
        {
            mCurproperty.text = desc1.MakeAttrString("[aeccff]", "[aeccff]");
        }
        else
        {
            mCurproperty.text = "[aeccff]四件装备每强化3级，获得一次能力提升[-]";
        }


        mNextlevelattr.text = string.Format("{0}", nextqualityshow);
        desc1.mData = tmpInfos[1];
        if (desc1.mData != null)
        {
            mNextproperty.text = desc1.MakeAttrString("[aeccff]", "[00cd12]");
        }
        else
        {
            mNextproperty.text = "";
        }

        mNextconditionattr.text = string.Format("(全部装备强化{0}级)", nextlevel);


        for (int i = 0; i < 4; i++)
        {
            mItems[i].mIndex = i;
            mItems[i].mIcon.enabled = false;
            mItems[i].mQuality.enabled = false;
            mItems[i].mName.text = "";
            mItems[i].mSliderLabel.text = "";
            ulong index = card.EquipArray[i];
            ItemDataInfo tmpInfoByIndex = BagMgr.Instance.GetItemByIndex(index);
            if (tmpInfoByIndex == null)
            {
                LogMgr.UnityLog("数据错误,没找到该物品");
                continue;
            }
            mItems[i].mName.text = ItemCommonFunc.GetItemColorString(tmpInfoByIndex.Category, tmpInfoByIndex.ItemQuality) + tmpInfoByIndex.ItemName;
            ItemCommonFunc.SetIconBySplitName(ref mItems[i].mIcon, tmpInfoByIndex.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mItems[i].mQuality, tmpInfoByIndex);
            // Progress is star level over the next tier's level; for example, star 6 toward 9
            // gives about 0.67 and the label "6/9". With no next tier the slider keeps its old
            // value, while the label shows "6/0".
            if (nextlevel != 0)
            {
                mItems[i].mSlider.value = tmpInfoByIndex.ItemEquipAttr.mStarLevel / (nextlevel * 1.0f);
            }
            mItems[i].mSliderLabel.text = string.Format("{0}/{1}", tmpInfoByIndex.ItemEquipAttr.mStarLevel, nextlevel);
        }

    }


}
public class SubupSuitPanel : MonoBehaviour
{
    public upSuitItem[] mItems;
    public UILabel mCurLevelTitle;
    public UILabel mCurlevelattr;
    public UILabel mCurproperty;
    public UILabel mCextconditionattr;

    public UILabel mNextlevelattr;
    public UILabel mNextproperty;
    public UILabel mNextconditionattr;


    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            UIEventListener.Get(mItems[i].gameObject).onClick += onItemClick;
        }
    }

    void OnEnable()
    {
        ShowDataInfo();
    }

    void onItemClick(GameObject obj)
    {
        upSuitItem item = obj.GetComponent<upSuitItem>();
        if (!WujiangEquipBingshuContain.HasCurrentSelectCard())
        {
            return;
        }
        EquipDataMgr.SelIndex = item.mIndex;
        MainPanelMgr.Instance.HideDialog("EquipSuitPanel",true);

        MainPanelMgr.Instance.ShowPanel("EquipMainPanel",true);
    }

    void ShowDataInfo()
    {
        int equipId = EquipDataMgr.Instance.CurCardItemID;
        RENNOTIA.BaseAttr card = CardMgr.Instance.getCard(equipId);
        // Uses the same layout again, with tiers from the up-master table and the item's level,
        // not its star level, as progress.
        EquipUpMaster[] tmpInfos = EquipSuitMgr.Instance.getUpMaster(card);
        int curlevel = 0;
        int nextlevel = 0;
        int curqualityshow = 0;
        int nextqualityshow = 0;
        if (tmpInfos[0] != null)    //设置等级
        {
            curlevel = tmpInfos[0].levelUp;
            curqualityshow = tmpInfos[0].masterlevel;
        }
        if (tmpInfos[1] != null)    //设置等级
        {
            nextlevel = tmpInfos[1].levelUp;
            nextqualityshow = tmpInfos[1].masterlevel;
        }

        mCurLevelTitle.text = string.Format("装备升级大师{0}级", curqualityshow);
        mCurlevelattr.text = string.Format("{0}", curqualityshow);
        mCextconditionattr.text = string.Format("(全部装备升级{0}级)", curlevel);
        EquipSuitUpDesc desc1 = new EquipSuitUpDesc();
        desc1.mData = tmpInfos[0];
        if (desc1.mData != null)
        {
            mCurproperty.text = desc1.MakeAttrString("[aeccff]", "[aeccff]");
        }
        else
        {
            mCurproperty.text = "[aeccff]四件装备每升级10级，获得一次能力提升[-]";
        }


        mNextlevelattr.text = string.Format("{0}", nextqualityshow);
        desc1.mData = tmpInfos[1];
        if (desc1.mData != null)
        {
            mNextproperty.text = desc1.MakeAttrString("[aeccff]", "[00cd12]");
        }
        else
        {
            mNextproperty.text = "";
        }

        mNextconditionattr.text = string.Format("(全部装备升级{0}级)", nextlevel);


        for (int i = 0; i < 4; i++)
        {
            mItems[i].mIndex = i;
            mItems[i].mIcon.enabled = false;
            mItems[i].mQuality.enabled = false;
            mItems[i].mName.text = "";
            mItems[i].mSliderLabel.text = "";
            ulong index = card.EquipArray[i];
            ItemDataInfo tmpInfoByIndex = BagMgr.Instance.GetItemByIndex(index);
            if (tmpInfoByIndex == null)
            {
                LogMgr.UnityLog("数据错误,没找到该物品");
                continue;
            }
            mItems[i].mName.text = ItemCommonFunc.GetItemColorString(tmpInfoByIndex.Category, tmpInfoByIndex.ItemQuality) + tmpInfoByIndex.ItemName;
            ItemCommonFunc.SetIconBySplitName(ref mItems[i].mIcon, tmpInfoByIndex.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mItems[i].mQuality, tmpInfoByIndex);
            if (nextlevel != 0)
            {
                mItems[i].mSlider.value = tmpInfoByIndex.ItemEquipAttr.mLevel / (nextlevel * 1.0f);
            }
            // nextlevel is formatted as a float. A whole value such as 30 prints as "30", so a
            // level-25 item reads "25/30".
            mItems[i].mSliderLabel.text = string.Format("{0}/{1}", tmpInfoByIndex.ItemEquipAttr.mLevel, nextlevel * 1.0f);
        }
    }
}


namespace RENNOTIA
{
 public class UILabelAni:UILabel 
    { 
        public Vector3 vPosS;
       public Vector3 vPosE;

		public void EndAni()
		{ 
			 gameObject.SetActive(false); 
		}
		public void StartAni()
		{
            // Resets to the start position and activates before tweening, so each call replays the
            // slide from vPosS.
            transform.localPosition = vPosS;
             gameObject.SetActive(true); 
             // Moves to vPosE over 2 seconds. The delegate added to onFinished calls EndAni by
             // name, which deactivates the label when the slide ends.
             TweenPosition tp = TweenPosition.Begin(gameObject, 2f, vPosE);
             
             EventDelegate ed = new EventDelegate(gameObject.GetComponent<UILabelAni>(), "EndAni");
             EventDelegate.Add(tp.onFinished, ed);
         }
    }
}
