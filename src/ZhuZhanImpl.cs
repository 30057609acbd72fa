/*
 * Runs the in-battle combined-skill button. On enable it loads the girl's textures, builds the
 * attribute bonus list and subscribes to rage, main-player-change and loading-end events. After a
 * short delay it resolves the skill id and shows or hides the button. A click calls useSkill,
 * which checks cooldown and actor state, spends rage and sets up a black-screen camera and
 * speed-line effect. cameraMovie then plays the cut-in tweens and casts the skill through
 * delayCastSkill, which starts the GirlSkillButton countdown and every team actor's cooldown. It
 * also zooms the camera in and out, adds foot effects and restores the hidden UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;
using RENNOTIA;

public class ZhuZhanImpl : MonoBehaviour
{
    public int m_buttonID;
    public GameObject m_UIEffect;
    public UITexture m_TextureGirl;
    public UITexture m_TextureSkillName;
    public UITexture m_TexturePhoto;

    public GameObject m_Attr;
    public UIGrid m_GridAttr;

    /// <summary>
    /// m_AttrContext and m_AttrStr are parallel arrays: entry i names a HaremExp field read by
    /// reflection and m_AttrStr[i] is its label prefix, so both must keep the same length and
    /// order.
    /// </summary>
    private string[] m_AttrContext = { "phy_atk", "hp", "phy_def", "mgc_def", "mgc_atk" };
    private string[] m_AttrStr = { "物攻 +", "生命 +", "物防 +", "法防 +", "法攻 +" };

    public GirlSkillButton m_Button;
    bool bInit = false;

    private int m_skillID;    

    private ActorBase m_actorBase;
    /// <summary>
    /// Holds 1 to 4 when at least two team members share that element, or 5 otherwise, which
    /// showFootEffect treats as meaning every player.
    /// </summary>
    private int m_element;
    string m_SuDuXianPath = "Effect/ui/uf_suduxian";
    private GameObject m_blackCamera;
    private GameObject suDuXian;
    private GameObject m_skillNameEffect;
    private CameraFollow m_cameraFollow;
    /// <summary>
    /// The camera distance is captured once, when the black camera is first created; the zoom
    /// tweens move between this value and 70% of it.
    /// </summary>
    private float m_lastDistance;
    string m_BlackScreenPath = "Effect/jinNang/CameraBlack";

    private Vector3 m_cameraPosition;

    string footEffectPath = "Effect/skill/heti/fx_hetijuqi";

    private Configs.SkillCombine m_skillCombine;

    public bool isLuncher = false;
    public GameObject m_ItemsContainer;

	// Use this for initialization
	void Awake () {
        // Everything starts hidden; delayInit later decides whether the button is shown.
        m_Button.gameObject.SetActive(false);
        m_UIEffect.SetActive(false);		
        m_Attr.SetActive(false);	
    }

    void Start()
    {
        m_Button.gameObject.SetActive(false);
        m_UIEffect.SetActive(false);
        UIEventListener.Get(m_Button.gameObject).onClick = OnSkillClick;
    }

    public void StartShowAttr()
    {
        // The girl's level selects the HaremExp row, and the attributes only show if that row
        // exists and she has at least one beauty id.
        Configs.HaremExp beauty = Configs.CsvLoader.GetRecordHaremExp(GirlMgr.Instance.GirlInfo.level);
        if (beauty != null && GirlMgr.Instance.GirlInfo.beautyid.Count > 0 )
        {
            StartCoroutine(ShowAttr());
            // ShowAttr fades in at 2 s and starts fading out at 4 s with the 0.5 s duration it
            // keeps from the fade-in, so the fade ends at about 4.5 s. HideAttr then deactivates
            // the panel at 5 s.
            Invoke("HideAttr", 5);
        }
    }

    private void HideAttr()
    {
        m_Attr.SetActive(false);
    }

    GameObject AddObjToGrid(string path,UIGrid grid)
    {
        return NGUITools.AddChild(grid.gameObject, (GameObject)CoreEntry.gResLoader.Load(path));
    }


	void OnSkillClick(GameObject obj)
	{
        useSkill(m_skillID);
	}

    void OnEnable()
    {
        if (GirlMgr.Instance.GirlState != null)
        {
            // The Harem row comes from haremid; its model texture feeds both the girl and photo
            // textures.
            Configs.Harem beauty2 = Configs.CsvLoader.GetRecordHarem((int)GirlMgr.Instance.GirlState.haremid);
            if (beauty2 != null)
            {
                m_TextureGirl.mainTexture = CoreEntry.gResLoader.Load(beauty2.model, typeof(Texture)) as Texture;
                m_TexturePhoto.mainTexture = CoreEntry.gResLoader.Load(beauty2.model, typeof(Texture)) as Texture;
                m_TextureSkillName.mainTexture = CoreEntry.gResLoader.Load(beauty2.haremSkillWord, typeof(Texture)) as Texture;
            }
        }

        // Listeners are added on every enable and removed in OnDisable, and this pairing keeps
        // them from stacking up across toggles.
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_RAGE_CHANGE, OnRageChange);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_CHANGE_MAIN_PLAYER, OnChangeMainPlayer);

        m_Attr.SetActive(false);

        // The panel starts fully transparent so ShowAttr's fade from 0 has no visible jump.
        m_Attr.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);

        Configs.HaremExp beauty = Configs.CsvLoader.GetRecordHaremExp(GirlMgr.Instance.GirlInfo.level);
        if (beauty != null && GirlMgr.Instance.GirlInfo.beautyid.Count > 0)
        {
            // The panel is made active here while still invisible, so the activeInHierarchy check
            // in ShowAttr passes once loading ends.
            m_Attr.SetActive(true);
            m_GridAttr.DestroyAll();
            for (int i = 0; i < m_AttrContext.Length; i++)
            {
                // Reads the HaremExp field named by the array entry through reflection and parses
                // its text as a float; the field must exist on HaremExp. Only positive values get
                // a row, so hp = 120 adds the hp prefix followed by 120.
                float f = float.Parse(beauty.GetType().GetField(m_AttrContext[i]).GetValue(beauty).ToString());
               
                if (f > 0)
                {
                    GameObject obj = AddObjToGrid("UI/Prefabs/Girl/PropertyLabelItem", m_GridAttr);
                    obj.GetComponent<UILabel>().text = m_AttrStr[i] + f;	
                }
            }
            // Reposition lays out the rows just added after DestroyAll cleared the old ones.
            m_GridAttr.Reposition();
        }

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_FuBen_loading_end, OnLoadingEnd);
        StartCoroutine(delayInit());
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_RAGE_CHANGE, OnRageChange);
        CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_CHANGE_MAIN_PLAYER, OnChangeMainPlayer);
        CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_FuBen_loading_end, OnLoadingEnd);
        delayHideCamera();
    }

    void OnLoadingEnd(GameEvent ge, EventParameter parameter)
    {
        bInit = true;
        // Loading end is what starts the timed attribute display, so the fade runs over the loaded
        // scene.
        StartShowAttr();
    }


    void OnRageChange(GameEvent ge, EventParameter para)
    {
        Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(m_skillID);
        if (skillDesc == null)
        {
            return;
        }

        // Team rage is clamped to the skill's rage cost, so the ratio tops out at 1: with rage 150
        // and cost 100, rage becomes 100 and v = 1, which fires the guide event.
        if (CoreEntry.gTeamMgr.Rage > skillDesc.rage)
        {
            CoreEntry.gTeamMgr.Rage = skillDesc.rage;
        }

        float v = CoreEntry.gTeamMgr.Rage / (float)skillDesc.rage;
        if (v >= 1)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_heji, null);
        }	
    }

    void OnChangeMainPlayer(GameEvent ge, EventParameter para)
    {
        StartCoroutine(delayInit());
    }

    private int GetSkillID()
    {
        Configs.SkillUpgrade skillUpgrade = GirlMgr.Instance.GetSkill();
        if (skillUpgrade != null)
        {
            return skillUpgrade.skillID;
        }
        
        // 0 means no skill, and delayInit hides the button for any id that is 0 or below.
        return 0;
    }

    IEnumerator delayInit()
    {
        // Waits 0.1 s before reading the main player and skill, then repeats the rage check at
        // once and again one second later.
        yield return new WaitForSeconds(0.1f);

        if( CoreEntry.gTeamMgr!=null && CoreEntry.gTeamMgr.MainPlayer!=null )
        {
            m_actorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
        }       

        m_skillID = GetSkillID();

        // The button stays hidden when there is no skill or in MOBA gameplay; the team element is
        // only computed when the button is shown.
        if (m_skillID <= 0 || CoreEntry.IsMobaGamePlay())
        {
            m_Button.gameObject.SetActive(false);
        }
        else
        {
            m_Button.gameObject.SetActive(true);
            m_element = getElement();
        }

        LogMgr.UnityLog("m_skillID : " + m_skillID);

        OnRageChange(GameEvent.GE_NONE, null);

        yield return new WaitForSeconds(1f);

        OnRageChange(GameEvent.GE_NONE, null);
    }

    IEnumerator cameraMovie()
    {
        // Pauses the game flag and hides every UI frame except the combined-skill panel for the
        // cut-in.
        CoreEntry.GameStart = false;
        FrameManager.FM.HideAllUIExceptFrame("PanelFightUI/PanelZhuZhan");

        m_Button.gameObject.SetActive(false);
        m_UIEffect.SetActive(true);

        // Timeline: name and girl fade in over 0.4 s while sliding in over 0.3 s, the skill is
        // cast at 0.6 s as both fade out over 0.4 s, and the cut-in effect is hidden at 0.8 s.
        TweenAlpha tw = m_TextureSkillName.GetComponent<TweenAlpha>();
        tw.duration = 0.4f;
        tw.from = 0;
        tw.to = 1;
        tw.ResetToBeginning();
        tw.PlayForward();

        tw = m_TextureGirl.GetComponent<TweenAlpha>();
        tw.duration = 0.4f;
        tw.from = 0;
        tw.to = 1;
        tw.ResetToBeginning();
        tw.PlayForward();

        TweenPosition tp = m_TextureSkillName.GetComponent<TweenPosition>();
        tp.duration = 0.3f;
        tp.from = new Vector3(-1328, -376f, 0);
        tp.to = new Vector3(108, -180f, 0);
        tp.ResetToBeginning();
        tp.PlayForward();

        tp = m_TextureGirl.GetComponent<TweenPosition>();
        tp.duration = 0.3f;
        tp.from = new Vector3(0, 1250f, 0);
        tp.to = new Vector3(0, 0f, 0);
        tp.ResetToBeginning();
        tp.PlayForward();

        yield return new WaitForSeconds(0.6f);

        delayCastSkill();

        tw = m_TextureSkillName.GetComponent<TweenAlpha>();
        tw.duration = 0.4f;
        tw.from = 1;
        tw.to = 0;
        tw.ResetToBeginning();
        tw.PlayForward();

        tw = m_TextureGirl.GetComponent<TweenAlpha>();
        tw.duration = 0.4f;
        tw.from = 1;
        tw.to = 0;
        tw.ResetToBeginning();
        tw.PlayForward();

        yield return new WaitForSeconds(0.2f);

        m_UIEffect.SetActive(false);


        // Clears the hit-protection flag set in useSkill; m_actorBase is the main player cached by
        // delayInit.
        m_actorBase.IsProtectedBeforeSkillWhenBeHit = false;

        TweenAttr ta = null;
        // The zoom only runs if the main camera has a CameraFollow: a saved distance of 10 tweens
        // to 7 over 0.2 s and back to 10 over 0.3 s.
        if (m_cameraFollow != null)
        {
            ta = TweenAttr.Begin(m_cameraFollow.gameObject, m_cameraFollow.SetDistance, 0.2f, m_lastDistance, m_lastDistance * 0.7f);
            yield return StartCoroutine(ta.WaitFinished());
        }

        yield return new WaitForSeconds(0.1f);//增加慢动作效果

        showFootEffect();



        yield return new WaitForSeconds(0.5f);



        // suDuXian exists here because useSkill creates it before starting this coroutine.
        suDuXian.SetActive(false);

        if (m_cameraFollow != null)
        {
            ta = TweenAttr.Begin(m_cameraFollow.gameObject, m_cameraFollow.SetDistance, 0.3f, m_lastDistance * 0.7f, m_lastDistance);
            yield return StartCoroutine(ta.WaitFinished());
        }

        // Restores the game flag and hidden UI, shows the button again and restarts the task timer
        // that useSkill stopped.
        CoreEntry.GameStart = true;
        FrameManager.FM.ResumeAllHideUI();

        m_Button.gameObject.SetActive(true);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_startCalculateTime, null);

        yield return new WaitForSeconds(0.3f);
        // The black screen is hidden 0.3 s after the UI returns.
        delayHideCamera();

        yield return new WaitForSeconds(1);
        LogMgr.UnityLog("----------cameraMovie 6 ");
	}


    IEnumerator ShowAttr()
    {
        // Exits at once when the panel is inactive, so OnEnable must have activated it.
        if(m_Attr.activeInHierarchy == false)
        {
            yield break;
        }

        yield return new WaitForSeconds(2);

        CoreEntry.gAudioMgr.PlayUISound(100064);
        TweenAlpha ta = m_Attr.GetComponent<TweenAlpha>();
        ta.duration = 0.5f;
        ta.from = 0;
        ta.to = 1;
        ta.ResetToBeginning();
        ta.PlayForward();

        yield return new WaitForSeconds(2);
        // The fade-out reuses the 0.5 s duration set for the fade-in.
        ta = m_Attr.GetComponent<TweenAlpha>();
        ta.from = 1;
        ta.to = 0;
        ta.ResetToBeginning();
        ta.PlayForward();
    }

	/// <summary>
	/// Checks elements 1 to 4 in order and returns the first one held by at least two non-null team
	/// members, so a lower element wins ties: [1,1,2,2] gives 1 and [2,3,3,1] gives 3. It returns 5
	/// when no element is shared.
	/// </summary>
	public static int getElement()
	{
        for (int i = 1; i <= 4; i++)
        {
            int ct = 0;
            for (int j = 0; j < CoreEntry.gTeamMgr.playerList.Count; j++)
            {
                GameObject actor = CoreEntry.gTeamMgr.playerList[j];
                if (actor == null)
                {
                    continue;
                }

                int element = actor.GetComponent<ActorBase>().CardAttr.CardRecord.element;
                if (element == i)
                {
                    ct++;
                }
            }

            if (ct >= 2)
            {
                return i;
            }
        }

		return 5;
	}

	/// <summary>
	/// Guards run in order: a positive id, a main-player ActorBase, no active cooldown, an allowed
	/// attack-state change and an existing SkillDesc row. A failed guard returns before any rage is
	/// spent.
	/// </summary>
	public void useSkill(int skillID)
	{
        int skill = skillID;
        if (skill <= 0) return;
        ActorBase actor = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
        if (actor == null)
        {
            return;
        }
        if( actor.IsInCoolDownTime(skillID) )
        {
            return;
        }
        StateParameter sp = new StateParameter();
        sp.skillID = skillID;
        sp.state = ACTOR_STATE.AS_ATTACK;
        if (!actor.CanChangeState(sp))
        {
            return;
        }
        
        //释放绝技，结束战斗时间统计
        Configs.SkillDesc skillData = Configs.CsvLoader.GetRecordSkillDesc(skill);
        if (skillData == null) return;
        SkillClassDisplayDesc des = CoreEntry.gGameDBMgr.GetSkillClassDisplayDesc(skillData.skillDisplayID);

        CoreEntry.gEventMgr.TriggerEvent( GameEvent.GE_UI_Task_endCalculateTime,null );
        // The black-screen camera is created once and parented to the main camera; the
        // CameraFollow on that camera and its distance are captured at the same time.
        if (m_blackCamera == null)
        {
            m_blackCamera = Instantiate(CoreEntry.gResLoader.Load(m_BlackScreenPath, 0, "", true)) as GameObject;
            m_blackCamera.transform.parent = Camera.mainCamera.transform;
            m_cameraFollow = m_blackCamera.transform.parent.GetComponent<CameraFollow>();
            if (m_cameraFollow != null)
            {
                m_lastDistance = m_cameraFollow.m_distance;
            }
        }
        
        m_blackCamera.SetActive(true);

        // The speed-line effect is created once under this object's parent; later calls toggle it
        // off and on to restart it.
        if (suDuXian == null)
        {
            suDuXian = Instantiate(CoreEntry.gResLoader.Load(m_SuDuXianPath, 0, "", true)) as GameObject;
            suDuXian.transform.parent = transform.parent;
            suDuXian.transform.localPosition = Vector3.zero;
            suDuXian.transform.localScale = Vector3.one;
        }
        else
        {
            suDuXian.SetActive(false);
            suDuXian.SetActive(true);
        }
        // The main player is shielded from hit interruption until cameraMovie clears the flag.
        actor.IsProtectedBeforeSkillWhenBeHit = true;

		StartCoroutine(cameraMovie());
		// Rage is spent right away while the movie plays; with rage 100 and cost 100 it drops to
		// 0, and OnRageChange recomputes the ratio.
		CoreEntry.gTeamMgr.Rage -= skillData.rage;
        OnRageChange(GameEvent.GE_NONE, null);
	}

    private void showFootEffect()
    {
        UnityEngine.Object effObj = CoreEntry.gResLoader.Load(footEffectPath);
        if (effObj != null)
        {
            for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
            {
                GameObject player = CoreEntry.gTeamMgr.playerList[i];
                ActorBase ab = player != null ? player.GetComponent<ActorBase>() : null;
                if (ab == null)
                {
                    continue;
                }
                // The foot effect goes only on players whose element matches m_element, or on all
                // players when m_element is 5.
                if (ab.CardAttr.CardRecord.element != m_element && m_element != 5)
                {
                    continue;
                }
                GameObject footEffect = Instantiate(effObj) as GameObject;
                footEffect.transform.parent = player.transform;
                footEffect.transform.localPosition = Vector3.zero;
            }
        }    
    }

	void delayCastSkill()
	{
        ModuleServer.MS.GSkillCastMgr.CastSkill(m_skillID);
        Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(m_skillID);
        if (skillDesc == null)
        {
            Debug.LogError("SkillDescIsNull:" + m_skillID.ToString());
            return;
        }
        // SkillDesc.CD is passed in milliseconds, and StartCD converts it to seconds for the
        // button countdown.
        m_Button.StartCD(skillDesc.CD);
        for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
        {
            if (CoreEntry.gTeamMgr.playerList[i] == null)
            {
                continue;
            }
            ActorBase ac = CoreEntry.gTeamMgr.playerList[i].GetComponent<ActorBase>();
            if( ac == null )
            {
                continue;
            }
            // Every team actor gets the cooldown, and useSkill checks it on the main player
            // through IsInCoolDownTime.
            ac.SetCoolDownTime(m_skillID);
        }                
	}

    private Configs.SkillCombine getSkillCombine(int skillID)
    {
        return null;
    }

	void delayHideCamera()
	{
		// The black camera and the speed-line effect are created together in useSkill, so checking
		// the camera alone covers both.
		if (m_blackCamera != null)
		{
			m_blackCamera.SetActive(false);
			suDuXian.SetActive(false);
		}
	}

    private void onItemDrap(GameObject go, Vector2 delta)
    {
        
    }

    private void onItemClick(GameObject go)
    {
    }

    private void releaseScrollDrag()
    {
        // Assigns the current touch's dragged object to this game object when a touch is in
        // progress.
        if (UICamera.currentTouch != null)
				UICamera.currentTouch.dragged = gameObject;
    }

    private void onItemLongPress(GameObject go)
    {
        
    }

    private void onItemPress(GameObject go, bool isPress)
    {
    }


}
