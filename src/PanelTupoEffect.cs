/*
 * Shows the result of a card breakthrough. The static ShowDialog stores the card in s_nextAttr and
 * opens the dialog, and OnEnable reads it, so it must be set before the panel is enabled. OnEnable
 * hides the effects, starts the timed PlayEffect sequence and fills before and after stat labels
 * from breakthrough config for TuPoLevel - 1 and TuPoLevel. It then spawns the card's UI model
 * under modelParent. PlayEffect reveals the effects in stages and sets isCanClose only at the end,
 * so OnBtnClose ignores clicks until then.
 */
using System.Collections;
using UnityEngine;

public class PanelTupoEffect : PanelBase
{
    public GameObject effectLight;
    public GameObject effectFlower;
    public GameObject effectBao;
    public GameObject modelParent;
    public GameObject clickContinueTips;
    public GameObject m_effectFaZheng;

    public UIWidget panel2D;
    public UILabel preLevel;
    public UILabel nextLevel;
    public UILabel preHp;
    public UILabel nextHp;
    public UILabel preAtk;
    public UILabel nextAtk;
    public UILabel prePhyDef;
    public UILabel nextPhyDef;
    public UILabel preMagicDef;
    public UILabel nextMagicDef;
    public UILabel activeTupoName;
    public UILabel activeTupoDesc;
    private Animation mAnimator;
    private GameObject mRoleModel;
    private bool isCanClose;
    private GameObject m_actionEffect;
    private static RENNOTIA.BaseAttr s_nextAttr;
    void Start()
    {
    }

    /// <summary>
    /// Destroys every child except m_effectFaZheng. Unity's Destroy takes effect at the end of the
    /// frame, so indexing by childCount stays valid during the loop.
    /// </summary>
    public void ClearAllChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject != m_effectFaZheng)
            {
                Destroy(parent.GetChild(i).gameObject);
            }
        }
    }

    void OnEnable()
    {
        effectLight.SetActive(false);
        effectFlower.SetActive(false);
        effectBao.SetActive(false);
        clickContinueTips.SetActive(false);
        panel2D.gameObject.SetActive(false);
        // Started before the model loads. Its first yield means the model is already in place when
        // playIdel is checked about 0.8 s later.
        StartCoroutine(PlayEffect());
        var oldAttr = (RENNOTIA.PlayerAttr)s_nextAttr.clone();
        // A clone with the level lowered by one supplies the "before" level label.
        oldAttr.TuPoLevel = s_nextAttr.TuPoLevel - 1;
        oldAttr.refreshAttrs();
        var preLevelData = RENNOTIA.CardMgr.Instance.getCardBreakthrough(s_nextAttr.CardRecord.cardJob, s_nextAttr.TuPoLevel - 1);
        var nextLevelData = RENNOTIA.CardMgr.Instance.getCardBreakthrough(s_nextAttr.CardRecord.cardJob, s_nextAttr.TuPoLevel);
        // The level below may have no config row, for example row 0 when TuPoLevel is 1. A default
        // record is then used for the "before" values.
        if (preLevelData == null)
        {
            preLevelData = new Configs.CardBreakthrough();
        }
        preLevel.text = oldAttr.TuPoLevel.ToString();
        nextLevel.text = s_nextAttr.TuPoLevel.ToString();
        preHp.text = preLevelData.maxHP.ToString();
        nextHp.text = nextLevelData.maxHP.ToString();
        // Both attack labels show physical attack when the next level's pAtk is greater than its
        // mAtk; otherwise, including a tie, they show magic attack.
        if (nextLevelData.pAtk > nextLevelData.mAtk)
        {
            preAtk.text = preLevelData.pAtk.ToString();
            nextAtk.text = nextLevelData.pAtk.ToString();
        }
        else
        {
            preAtk.text = preLevelData.mAtk.ToString();
            nextAtk.text = nextLevelData.mAtk.ToString();
        }
        prePhyDef.text = preLevelData.pDef.ToString();
        nextPhyDef.text = nextLevelData.pDef.ToString();
        preMagicDef.text = preLevelData.mDef.ToString();
        nextMagicDef.text = nextLevelData.mDef.ToString();
        var breakSpecial = RENNOTIA.CardMgr.Instance.getCardBreakthroughSpecial(s_nextAttr.ResID, s_nextAttr.TuPoLevel);
        activeTupoName.text = breakSpecial.name;
        activeTupoDesc.text = breakSpecial.desc;
        ClearAllChild(modelParent.transform);
        var desc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(s_nextAttr.CardRecord.creatureID);

        // The UI model path is the display path plus "_UI". If it does not load, an error is
        // logged and no model is shown, while the effect sequence still runs.
        string prefabPath = desc.modelPath + "_UI";
        GameObject prefab = RENNOTIA.CoreEntry.gResLoader.Load(prefabPath) as GameObject;
        if (prefab == null)
        {
            RENNOTIA.LogMgr.UnityError(string.Format("{0}没有找到模型:{1},  ", s_nextAttr.CardRecord.name, prefabPath));
            return;
        }
        mRoleModel = Instantiate(prefab) as GameObject;
        mRoleModel.transform.parent = modelParent.transform;
        mRoleModel.transform.localPosition = Vector3.zero;
        mRoleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
        mRoleModel.transform.localScale = Vector3.one * s_nextAttr.CreatureDisplayDesc.sacle;

        mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
        mAnimator.Play("standby");
    }

    /// <summary>
    /// Timeline: the burst appears almost at once. The flower follows 0.5 s later. After another
    /// 0.3 s the idle animation plays and the stats panel grows from 0.1 x-scale to full over 0.5 s
    /// with the light. After another 0.5 s the continue tip shows and closing is allowed, about 1.3
    /// s in total.
    /// </summary>
    IEnumerator PlayEffect()
    {
        isCanClose = false;
        yield return new WaitForSeconds(.001f);
        effectBao.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        effectFlower.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        if (mAnimator != null) playIdel();
        panel2D.transform.localScale = new Vector3(0.1f, 1, 1);
        panel2D.gameObject.SetActive(true);
        TweenScale.Begin(panel2D.gameObject, 0.5f, Vector3.one);
        effectLight.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        clickContinueTips.SetActive(true);
        isCanClose = true;
    }

    /// <summary>
    /// Voice and effect play only while "standby" is playing. The idle effect is created only when
    /// its path is longer than one character, and it replaces any earlier one. The clip then plays
    /// "idle" followed by "standby".
    /// </summary>
    private void playIdel()
    {
        if (mRoleModel == null || mAnimator == null)
        {
            return;
        }
        if (mAnimator.IsPlaying("standby"))
        {
            RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(s_nextAttr.CreatureDisplayDesc.idleVoice);
            if (s_nextAttr.CreatureDisplayDesc.idleEfx.Length > 1)
            {
                if (m_actionEffect != null)
                    Destroy(m_actionEffect);
                Object prefab = RENNOTIA.CoreEntry.gResLoader.Load(s_nextAttr.CreatureDisplayDesc.idleEfx);
                if (prefab == null)
                {
                    RENNOTIA.LogMgr.UnityError("动作特效配置错误 , " + s_nextAttr.CreatureDisplayDesc.idleEfx);
                }
                else
                {
                    m_actionEffect = Instantiate(prefab) as GameObject;
                    m_actionEffect.transform.parent = mAnimator.transform;
                    m_actionEffect.transform.localPosition = Vector3.zero;
                    m_actionEffect.transform.rotation = mAnimator.transform.rotation;
                }
            }
        }
        mAnimator.Play("idle");
        mAnimator.PlayQueued("standby");
    }

    /// <summary>
    /// Clicks are ignored until PlayEffect finishes. The close callback is cleared after the dialog
    /// is hidden.
    /// </summary>
    public void OnBtnClose()
    {
        if (!isCanClose)
        {
            return;
        }
        MainPanelMgr.Instance.HideDialog("PanelTupoEffect", true);
        m_closeCB = null;
    }

    /// <summary>
    /// Stores the card for OnEnable before asking the panel manager to show the dialog.
    /// </summary>
    public static PanelBase ShowDialog(RENNOTIA.BaseAttr attr)
    {
        s_nextAttr = attr;
        return MainPanelMgr.Instance.ShowDialog("PanelTupoEffect", true, 0);
    }
}
