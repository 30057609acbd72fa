/*
 * Plays a star-up result panel. The static ShowDialog stores the upgraded attributes and opens the
 * panel by name. Each enable hides the effect objects, starts a timed reveal coroutine and calls
 * loadData. loadData refreshes a clone one star lower to fill before and after stat columns, a
 * newly opened skill, up to two percentage bonuses and a UI model. The coroutine later plays that
 * model's idle animation and effect. OnBtnClose ignores clicks until the reveal has finished.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;
using System;
using System.Collections.Generic;

public class PanelUpstarEffect : PanelBase
{
    public GameObject effectLight = null;
    public GameObject effectFlower = null;
    public GameObject effectBao = null;
    /// <summary>
    /// Holds the instantiated role model. Each load destroys every child except m_effectFaZheng.
    /// </summary>
    public GameObject modelParent = null;
    public GameObject clickContinueTips = null;
	public GameObject m_effectFaZheng;
    public UIWidget panel2D = null;
    public UILabel preLevel = null;
    public UILabel nextLevel = null;

    public UILabel preHp = null;
    public UILabel nextHp = null;

    public UILabel preAtk = null;
    public UILabel nextAtk = null;

    public UILabel prePhyDef = null;
    public UILabel nextPhyDef = null;

    public UILabel preMagicDef = null;
    public UILabel nextMagicDef = null;

    /// <summary>
    /// These three arrays are read in parallel at indices 0 and 1, so each needs at least two
    /// elements.
    /// </summary>
    public UILabel[] pecentPre = null;
    public UILabel[] pecentNext = null;
    public UILabel[] maxPercentName = null;
    public UIStart progressPre = null;
    public UIStart progressNext = null;
    public GameObject m_NewSkillBG;
    public UILabel m_NewSkillName;
    public UISprite m_SpriteNewSkillIcon;
    public GameObject m_ContainerAllAttr;
    /// <summary>
    /// Set by loadData. playIdel returns early while either is null.
    /// </summary>
    Animation mAnimator = null;
    GameObject mRoleModel = null;

    /// <summary>
    /// Set to false at the start of PlayEffect and to true only after its last wait, so clicks
    /// during the reveal do nothing.
    /// </summary>
    bool isCanClose = false;

    GameObject m_actionEffect = null;

    void Start()
    {	
	}
    void OnEnable()
    {
		m_NewSkillBG.SetActive(false);
        m_ContainerAllAttr.SetActive(true);
		effectLight 		 .SetActive(false);
		effectFlower		 .SetActive(false);
		effectBao			 .SetActive(false);
		clickContinueTips	 .SetActive(false);
		panel2D              .gameObject.SetActive (false);

        // The coroutine yields before doing any visible work, so loadData below runs first, and
        // the model and animator exist by the time the coroutine reaches its idle step about 0.8
        // seconds in.
        StartCoroutine(PlayEffect());
        loadData();
    }
	void OnDestroy()
	{
		// Drops the close callback before the base cleanup runs.
		m_closeCB = null;
        base.OnDestroy();
	}

    IEnumerator PlayEffect()
    {
        isCanClose = false;

        yield return new WaitForSeconds(0.001f);
        {
			effectBao.SetActive(true);
        }

       
        yield return new WaitForSeconds(0.5f);
        {
			effectFlower.SetActive(true);
        }
      
        yield return new WaitForSeconds(0.3f);
        // mAnimator is null if no model has been loaded, and in that case the idle step is
        // skipped.
        if (mAnimator != null)
        {
            playIdel();
        }
		// The panel starts squashed to 10% width and tweens to full size over 0.5 seconds.
		panel2D.transform.localScale = new Vector3(0.1f,1,1);
		panel2D.gameObject.SetActive (true);
		TweenScale.Begin( panel2D.gameObject , 0.5f, Vector3.one );

		effectLight.SetActive (true);

        yield return new WaitForSeconds(0.5f);
        {
			clickContinueTips.SetActive (true);
        }

        isCanClose = true;
    }

    public void ClearAllChild(Transform parent)
    {
        // Unity's Destroy takes effect at the end of the frame, so childCount and the indices stay
        // stable during this loop.
        for (int i = 0; i < parent.childCount; i++)
        {
			// untouched effect.
			if( parent.GetChild(i).gameObject != m_effectFaZheng )
            	Destroy(parent.GetChild(i).gameObject);
        }
    }
    //载入数据,刷新界面
    void loadData()
    {
		// basic attribution and level.
		BaseAttr attr = s_nextAttr;
		// ShowDialog must be given a PlayerAttr, because the as-cast yields null otherwise and the
		// next line uses the result.
		PlayerAttr pattr = attr as PlayerAttr;
 
		pattr.refreshAttrs ();
		// The clone is set one star lower and refreshed to give the before column, while attr
		// gives the after column.
		PlayerAttr preAttr = s_nextAttr.clone() as PlayerAttr;
		preAttr.StarLevel = s_nextAttr.StarLevel -1;
		preAttr.refreshAttrs ();

        // The loop starts at index 1, so the first entry is never checked. The first skill whose
        // openStarLevel equals the new star level replaces the attribute container with the
        // new-skill display.
        for (int i = 1; i < pattr.BigSkillIdArray.Length; i++)
        {
            SkillDesc desc = CsvLoader.GetRecordSkillDesc(pattr.BigSkillIdArray[i]);
            if (desc.openStarLevel == pattr.StarLevel)
            {
                m_NewSkillBG.SetActive(true);
                m_ContainerAllAttr.SetActive(false);
                m_NewSkillName.text = desc.name;
                SkillComboDesc skilldesc = CsvLoader.GetRecordSkillComboDesc(pattr.BigSkillIdArray[i]);
                m_SpriteNewSkillIcon.spriteName = skilldesc.skillIcon;
                break;
            }
        }

        //生命
		preHp.text = preAttr.CardBase.baseMaxHP.ToString();
		nextHp.text = attr.CardBase.baseMaxHP.ToString();
        
        //攻击
		if (attr.CardBase.basePAtk > attr.CardBase.baseMAtk)
		{
			// Physical attack is shown when the new attributes' base physical attack is the
			// larger. A tie or anything else shows magic attack. Both columns always show the same
			// kind.
			preAtk.text = preAttr.CardBase.basePAtk.ToString();
			nextAtk.text = attr.CardBase.basePAtk.ToString();
		}
		else
		{
			preAtk.text = preAttr.CardBase.baseMAtk.ToString();
			nextAtk.text = attr.CardBase.baseMAtk.ToString();
		}
		
		//物防
		prePhyDef.text = preAttr.CardBase.basePDef.ToString();
		nextPhyDef.text = attr.CardBase.basePDef.ToString();

		//魔防
		preMagicDef.text = preAttr.CardBase.baseMDef.ToString();
		nextMagicDef.text = attr.CardBase.baseMDef.ToString();

        // percent attribution
        List<AttrString> preList = new List<AttrString>();
        List<AttrString> nextList = new List<AttrString>();
        
        // A bonus gets a row when either column is above 0.0001, so a bonus that first appears at
        // this star still shows. Only the pre entry keeps a name, and that name labels the row.
        if (preAttr.CardBase.baseMaxHPPercent > 0.0001 || attr.CardBase.baseMaxHPPercent > 0.0001)
        {
            AttrString value = new AttrString();
            value.name = "生命:";
            value.value = "+" + ItemCommonFunc.Decimal2Pt(preAttr.CardBase.baseMaxHPPercent);
            preList.Add(value);
            value = new AttrString();
            value.value = "+" + ItemCommonFunc.Decimal2Pt(attr.CardBase.baseMaxHPPercent);
            nextList.Add(value);
        }

        if (preAttr.CardBase.basePAtkPercent > 0.0001 || attr.CardBase.basePAtkPercent > 0.0001)
        {
            AttrString value = new AttrString();
            value.name = "攻击:";
            value.value = "+" + ItemCommonFunc.Decimal2Pt(preAttr.CardBase.basePAtkPercent);
            preList.Add(value);
            value = new AttrString();
            value.value = "+" + ItemCommonFunc.Decimal2Pt(attr.CardBase.basePAtkPercent);
            nextList.Add(value);
        }

        if (preAttr.CardBase.basePDefPercent > 0.0001 || attr.CardBase.basePDefPercent > 0.0001)
        {
            AttrString value = new AttrString();
            value.name = "物防:";
            value.value = "+" + ItemCommonFunc.Decimal2Pt(preAttr.CardBase.basePDefPercent);
            preList.Add(value);
            value = new AttrString();
            value.value = "+" + ItemCommonFunc.Decimal2Pt(attr.CardBase.basePDefPercent);
            nextList.Add(value);
        }

        if (preAttr.CardBase.baseMAtkPercent > 0.0001 || attr.CardBase.baseMAtkPercent > 0.0001)
        {
            AttrString value = new AttrString();
            value.name = "攻击:";
            value.value = "+" + ItemCommonFunc.Decimal2Pt(preAttr.CardBase.baseMAtkPercent);
            preList.Add(value);
            value = new AttrString();
            value.value = "+" + ItemCommonFunc.Decimal2Pt(attr.CardBase.baseMAtkPercent);
            nextList.Add(value);
        }

        if (preAttr.CardBase.baseMDefPercent > 0.0001 || attr.CardBase.baseMDefPercent > 0.0001)
        {
            AttrString value = new AttrString();
            value.name = "法防:";
            value.value = "+" + ItemCommonFunc.Decimal2Pt(preAttr.CardBase.baseMDefPercent);
            preList.Add(value);
            value = new AttrString();
            value.value = "+" + ItemCommonFunc.Decimal2Pt(attr.CardBase.baseMDefPercent);
            nextList.Add(value);
        }

        // Only the first two qualifying bonuses are shown, in the order HP, physical attack,
        // physical defense, magic attack, magic defense. For example, with bonuses for HP,
        // physical defense and magic defense, the first two fill slots 0 and 1 and the third is
        // dropped. An unused slot hides its next label.
        for (int i = 0; i < 2; i++)
        {
            if (preList.Count > i)
            {
                pecentNext[i].gameObject.SetActive(true);
                pecentPre[i].text = preList[i].value;
                pecentNext[i].text = nextList[i].value;
                maxPercentName[i].text = preList[i].name;
            }
            else
            {
				pecentNext[i].gameObject.SetActive (false);
            }
        }
        
        //星级
        progressPre.CurValue = preAttr.StarLevel;
        progressNext.CurValue = attr.StarLevel;


		// Clears the previous model before loading, so reopening the panel does not stack models.
		ClearAllChild(modelParent.transform);

		CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(attr.CardRecord.creatureID);
		// The UI variant of the model is loaded by appending _UI to the display path.
		string path = displayDesc.modelPath + "_UI";

		GameObject model = CoreEntry.gResLoader.Load(path, 0, "", true) as GameObject;

		// When the model is missing, this logs the card name and path and stops, so no model or
		// animation is set up.
		if (model == null)
		{
			LogMgr.UnityError(string.Format("{0}没有找到模型:{1},  ", attr.CardRecord.name, path));
			return;
		}
		mRoleModel = (GameObject)Instantiate(model);
		mRoleModel.transform.parent = modelParent.transform;
		mRoleModel.transform.localPosition = Vector3.zero;
		mRoleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// The model is scaled uniformly by the display record's scale factor.
		mRoleModel.transform.localScale = Vector3.one * attr.CreatureDisplayDesc.sacle;
		// The _UI model must carry a legacy Animation component with standby and idle clips for
		// the Play calls here and in playIdel.
		mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
		mAnimator.Play("standby");
    }

    //播放待机持续动作以及特效和声音
    void playIdel()
    {
        if (mRoleModel == null || mAnimator == null)
            return;

        // The voice and effect play only while standby is running. An idle effect path is used
        // only when it is longer than one character, and it replaces any earlier effect and is
        // parented to the model so it follows it.
        if (mAnimator.IsPlaying("standby"))
        {
            //声音
            CoreEntry.gAudioMgr.PlayUISound(s_nextAttr.CreatureDisplayDesc.idleVoice, null);
            //特效
            if (s_nextAttr.CreatureDisplayDesc.idleEfx.Length > 1)
            {
                if (m_actionEffect != null)
                {
                    Destroy(m_actionEffect);
                }

                UnityEngine.Object sp = CoreEntry.gResLoader.Load(s_nextAttr.CreatureDisplayDesc.idleEfx, 0, string.Empty, true);
                if (sp == null)
                {
                    LogMgr.UnityError("动作特效配置错误 , " + s_nextAttr.CreatureDisplayDesc.idleEfx);
                }
                else
                {
                    m_actionEffect = Instantiate(sp) as GameObject;

                    m_actionEffect.transform.parent = mAnimator.transform;
                    m_actionEffect.transform.localPosition = Vector3.zero;
                    m_actionEffect.transform.rotation = mAnimator.transform.rotation;
                }
            }
        }
        // Plays idle once, and queues standby to resume after it finishes.
        mAnimator.Play("idle");
        mAnimator.PlayQueued("standby");
    }

    public void OnBtnClose()
    {
        if (!isCanClose)
            return;

        // Hides the dialog by the same name that ShowDialog opened it with.
        MainPanelMgr.Instance.HideDialog("PanelUpstarEffect", true);
        m_closeCB = null;
    }
    private class AttrString
    {
        public string name;
        public string value;
    }

    /// <summary>
    /// Set by ShowDialog before opening and read by loadData and playIdel. It stays set between
    /// openings.
    /// </summary>
    static BaseAttr s_nextAttr;
    public static PanelBase ShowDialog(BaseAttr attr)
    {
        s_nextAttr = attr;
        return MainPanelMgr.Instance.ShowDialog("PanelUpstarEffect");
    }
}
