/*
 * Drives a highlight overlay for guide steps. The static Guid, GuidShowMask and GuideSkip find the
 * panel instance, through FrameManager in a fight scene and MainPanelMgr elsewhere, and configure
 * it. DelayOpenGuidUI stores the target, and after a delay OpenGuildUI clones that control onto
 * this high-depth panel, points the arrow at it, places the story box and pauses any fight.
 * Tapping the clone runs OnClickItem, which forwards the tap to the original, destroys the clones,
 * hides the panel and fires follow-up events. While bGuideSystemFighting is set, the panel's roots
 * stay hidden until a guide event reveals them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

namespace RENNOTIA
{
public class GuidPanel : PanelBase
{
    public UnityEngine.GameObject mArrowRoot;
    public UnityEngine.GameObject mArrow;

    public UnityEngine.Transform mTransform;
    public UIWidget mBoxCollider;

    public UnityEngine.GameObject mStoryRoot;
    public UILabel mStoryText;
    public UISprite mStoryPic;
    public UnityEngine.GameObject mBackgroundmask;
    public UnityEngine.GameObject mArrowSprite;
    public UnityEngine.GameObject mSkippeGuidebtn;
    /// <summary>
    /// Maps each clone on the panel to the original object it copies, so OnClickItem can forward
    /// the tap. It is cleared at the start of OpenGuildUI, and its clones are destroyed by
    /// DestroyCloneObj.
    /// </summary>
    private	Dictionary<GameObject, GameObject> mDicItemData = new Dictionary<GameObject, GameObject>();
    private string mStrTxt = string.Empty;

    /// <summary>
    /// Target of the current guide. It is set by DelayOpenGuidUI and OpenGuildUI, read by
    /// DelayOpenUI and the fighting-finish handler, and cleared in OnDisable.
    /// </summary>
    private GameObject mOriObject = null;
    Configs.Guide.CanShowPicEnum mCanShowPicEnum = Configs.Guide.CanShowPicEnum.YES;
    Configs.Guide.PicPositonEnum mPicPosEnum = Configs.Guide.PicPositonEnum.LEFT;
    private int mSpeechid = 0;

    public Configs.Guide.CanShowPicEnum CanShowPic { set { mCanShowPicEnum = value; } get { return mCanShowPicEnum; } }
    public Configs.Guide.PicPositonEnum PicPos { set { mPicPosEnum = value; } get { return mPicPosEnum; } }

    public string StoryText { set { mStrTxt = value; } get { return mStrTxt; } }
    public int SpeechID { set { mSpeechid = value; } get { return mSpeechid; } }
    /// <summary>
    /// Counts enables minus disables and is used only in the log lines of OnEnable and OnDisable.
    /// </summary>
    private int i = 0;
    /// <summary>
    /// While true, OpenGuildUI hides the panel's visible roots. The flag stays set across guides
    /// until the fighting-finish event, an open-new-function event with value 1, or the non-scene
    /// Container_Skill_02 branch of Guid clears it.
    /// </summary>
    public bool bGuideSystemFighting = false;
    public static int s_bossBloodGuidSetp = 1;
    private bool mBossGuid = false;

    public void ShowSkippeGuidebtn()
    {
        // The delay is the skipguidetime setting in seconds. Each call schedules its own
        // activation of the button.
        Invoke("InvokShowSkippeGuidebtn", ClientSetting.Instance.GetIntValue("skipguidetime"));
    }

    public void InvokShowSkippeGuidebtn()
    {
        mSkippeGuidebtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows only the blocking background, with arrow, story and skip button hidden. In a fight
    /// scene the panel is first loaded through FrameManager and then queried.
    /// </summary>
    public static void GuidShowMask()
    {
        if (CoreEntry.InFightScene)
        {
            FrameManager.FM.LoadUIWithName("Guid/GuidPanel", FRAMESTRATA_T.FS_DIALOG, true, false);
            UnityEngine.GameObject obj;
            FrameManager.FM.QueryFrameWithName("Guid/GuidPanel", out obj);
            if (obj != null)
            {
                GuidPanel panel = obj.GetComponent<GuidPanel>();
                panel.ShowMask();
            }
        }
        else
        {
            GuidPanel panel = MainPanelMgr.Instance.GetPanel("GuidPanel") as GuidPanel;
            panel.ShowMask();
        }
    }

    /// <summary>
    /// Uses the same lookup as GuidShowMask, then runs the skip handler with a null sender, which
    /// that handler ignores.
    /// </summary>
    public static void GuideSkip()
    {
        if (CoreEntry.InFightScene)
        {
            FrameManager.FM.LoadUIWithName("Guid/GuidPanel", FRAMESTRATA_T.FS_DIALOG, true, false);
            UnityEngine.GameObject obj;
            FrameManager.FM.QueryFrameWithName("Guid/GuidPanel", out obj);
            if (obj != null)
            {
                GuidPanel panel = obj.GetComponent<GuidPanel>();
                panel.OnSkipGuideBtn(null);
            }
        }
        else
        {
            GuidPanel panel = MainPanelMgr.Instance.GetPanel("GuidPanel") as GuidPanel;
            if (panel != null)
            {
                panel.OnSkipGuideBtn(null);
            }
        }
    }

    /// <summary>
    /// Main entry point; a null target only logs an error. The text, picture settings and speech id
    /// passed in are stored on the panel. In a fight scene, certain target names then replace the
    /// text or speech id and may set bGuideSystemFighting before the delayed open.
    /// </summary>
    public static void Guid(UnityEngine.GameObject obj, float delay = 0.2f,
                                string txt = "",
                                Configs.Guide.CanShowPicEnum picShow = Configs.Guide.CanShowPicEnum.YES,
                                Configs.Guide.PicPositonEnum picPos = Configs.Guide.PicPositonEnum.LEFT,
                                int speechid = 0)
    {

        if (null != obj)
        {
            LogMgr.UnityLog("control : " + obj.name);
        }
        if (null == obj)
        {
            LogMgr.ErrorLog("指引失败！！");
            return;
        }

        if (CoreEntry.InFightScene)
        {
            FrameManager.FM.LoadUIWithName("Guid/GuidPanel", FRAMESTRATA_T.FS_DIALOG, true, false);
            UnityEngine.GameObject obj2;
            FrameManager.FM.QueryFrameWithName("Guid/GuidPanel", out obj2);
            if (obj2 != null)
            {
                GuidPanel panel = obj2.GetComponent<GuidPanel>();
                panel.CanShowPic = picShow;
                panel.PicPos = picPos;
                panel.StoryText = txt;
                panel.SpeechID = speechid;

                // For the boss-blood target, a story is triggered and the panel waits in the
                // system-fighting state. OnEventGuidSystemFightingFinish later resumes the game
                // and closes the panel for this target.
                if (obj.gameObject.name.Contains("BBF_Background"))
                {
                    panel.bGuideSystemFighting = true;
                    GuidMgr.Instance.TriggerStoryFighting(149);
                    panel.StoryText = "BOSS气绝后进入虚弱状态";
                }

                else if (obj.gameObject.name.Contains("Container_Skill_02"))
                {
                    if (GuidMgr.Instance.GuidScence)
                    {
                        panel.bGuideSystemFighting = true;
                        // The main player's card id picks between two texts and story ids, with id
                        // 12 getting the first pair.
                        int cardId = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().CardAttr.CardRecord.id;
                        if (cardId == 12)
                        {
                            panel.StoryText = "[ff5411]破空拳[-]可以攻击前方敌人";
                            GuidMgr.Instance.TriggerStoryFighting(150);
                        }
                        else
                        {
                            panel.StoryText = "[ff5411]旋火斩[-]可以攻击前方敌人";
                            GuidMgr.Instance.TriggerStoryFighting(138);
                        }
                    }
                    else
                    {
                        // Outside the guide scene this target clears the flag, so no story runs
                        // and the roots are shown at once.
                        panel.bGuideSystemFighting = false;
                        panel.StoryText = "攻击前方敌人";
                    }
                }

                else if (obj.gameObject.name.Contains("Container_Skill_01"))
                {
                    panel.bGuideSystemFighting = true;
                    panel.StoryText = "点击[ff5411]攻击按钮[-]";
                    GuidMgr.Instance.TriggerStoryFighting(169);
                }

                else if (obj.gameObject.name.Contains("Container_Skill_03"))
                {
                    panel.bGuideSystemFighting = true;
                    int cardId = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().CardAttr.CardRecord.id;
                    if (cardId == 12)
                    {
                        panel.StoryText = "[ff5411]百烈击[-]是远程控制技能";
                        GuidMgr.Instance.TriggerStoryFighting(151);
                    }
                    else
                    {
                        panel.StoryText = "[ff5411]火链击[-]是大范围的伤害技能";
                        GuidMgr.Instance.TriggerStoryFighting(140);
                    }
                }

                else if (obj.gameObject.name.Contains("Container_Skill_05"))
                {
                    // These two cases set only text and speech, so bGuideSystemFighting keeps
                    // whatever value an earlier guide left.
                    panel.StoryText = "闪避可以躲开BOSS的技能";
                    panel.SpeechID = 200010;
                }

                else if (obj.gameObject.name.Contains("PBF_Background"))
                {
                    panel.StoryText = "更换队长，队长可以手动操作释放技能";
                    panel.SpeechID = 200007;
                }

                panel.DelayOpenGuidUI(obj, delay);
            }
        }
        else
        {
            GuidPanel panel = MainPanelMgr.Instance.GetPanel("GuidPanel") as GuidPanel;
            panel.CanShowPic = picShow;
            panel.PicPos = picPos;
            panel.StoryText = txt;
            panel.SpeechID = speechid;
            panel.DelayOpenGuidUI(obj, delay);
        }

    }

    /// <summary>
    /// The depth is raised before the panel is ever shown. The background and skip-button handlers
    /// are attached once here, not on each enable.
    /// </summary>
    void Awake()
    {
        resetDepth();
        UIEventListener.Get(mBackgroundmask).onClick += OnBackgroundClick;
        UIEventListener.Get(mSkippeGuidebtn).onClick += OnSkipGuideBtn;
    }

    /// <summary>
    /// Event listeners exist only while the panel is active, so a hidden panel ignores guide
    /// events.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_Guide_System_fighting_finish, OnEventGuidSystemFightingFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_OpenNewFunc, OnEventGuidOpenNewFunc);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_Guide_Hide_Guide_Panel, OnEventHideSelf);
        ++i;
        LogMgr.UnityLog(" GuidPanel Show i:" + i.ToString());
    }

    /// <summary>
    /// Disabling resumes a paused fight whichever path hid the panel. It also drops the target, so
    /// a later finish event can't act on an old object.
    /// </summary>
    void OnDisable()
    {
        // 恢复游戏.
        if (CoreEntry.InFightScene)
        {
            CoreEntry.gGameMgr.resumeGame();
        }
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_STORY_Guide_System_fighting_finish, OnEventGuidSystemFightingFinish);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_Guide_OpenNewFunc, OnEventGuidOpenNewFunc);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_Guide_Hide_Guide_Panel, OnEventHideSelf);

        mOriObject = null;
        --i;
        LogMgr.UnityLog(" GuidPanel Hide i:" + i.ToString());
    }

    /// <summary>
    /// A tap outside the clone flashes a pointer: the sprite jumps to the touch point in world
    /// space and tweens back to its local origin in 0.3 seconds.
    /// </summary>
    public void OnBackgroundClick(GameObject obj)
    {
        Vector3 point = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);

        Vector3 worldPoint = UICamera.currentCamera.ScreenToWorldPoint(point);

        mArrowSprite.transform.position = worldPoint;
        mArrowSprite.SetActive(true);

        TweenPosition tween = TweenPosition.Begin(mArrowSprite, 0.3f, new Vector3(0, 0, 0));

        // Clearing first keeps a single HideArrowSprite callback on the tweener, even after many
        // taps.
        tween.onFinished.Clear();

        EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(this.HideArrowSprite));
    }

    public void HideArrowSprite()
    {
        mArrowSprite.SetActive(false);
    }

    /// <summary>
    /// Parameter 0 enters the system-fighting state. Parameter 1 leaves it, plays the pending
    /// speech and reveals the roots OpenGuildUI hid. Null and other values do nothing.
    /// </summary>
    public void OnEventGuidOpenNewFunc(GameEvent ge, EventParameter parameter)
    {
        if (null == parameter)
        {
            return;
        }
        if (parameter.intParameter1 == 0)
        {
            bGuideSystemFighting = true;
        }
        else if (parameter.intParameter1 == 1)
        {
            if (mSpeechid != 0)
            {
                CoreEntry.gAudioMgr.PlayUISound(mSpeechid);
            }

            bGuideSystemFighting = false;

            transform.FindChild("Background").gameObject.SetActive(true);
            transform.FindChild("transformRoot").gameObject.SetActive(true);
            transform.FindChild("ArrowRoot").gameObject.SetActive(true);
            ShowSkippeGuidebtn();
            UpdateCanShowPic();
        }
    }

    public void OnEventHideSelf(GameEvent ge, EventParameter parameter)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Ends the system-fighting state much as OnEventGuidOpenNewFunc does with value 1. For the
    /// boss-blood target it also shows the boss frame effect for 3 seconds, resumes the game and
    /// deactivates the panel without waiting for a tap.
    /// </summary>
    public void OnEventGuidSystemFightingFinish(GameEvent ge, EventParameter parameter)
    {
        bGuideSystemFighting = false;

        if (mSpeechid != 0)
        {
            CoreEntry.gAudioMgr.PlayUISound(mSpeechid);
        }

        transform.FindChild("transformRoot").gameObject.SetActive(true);
        transform.FindChild("ArrowRoot").gameObject.SetActive(true);
        ShowSkippeGuidebtn();
        UpdateCanShowPic();

        transform.FindChild("Background").gameObject.SetActive(true);
        if (mOriObject != null &&
			mOriObject.gameObject.name.Contains("BBF_Background"))
		{
            GameObject fightBossBloodobj = null;
            if (FrameManager.FM.QueryFrameWithName("fightBossBlood/BossBloodFrame", out fightBossBloodobj))
            {
                BossBloodFrameImpl impl = fightBossBloodobj.GetComponent<BossBloodFrameImpl>();
                if (impl != null)
                {
                    impl.ShowEffectQixuezhi();
                    impl.Invoke("HideEffectQixuezhi", 3);
                }
            }
            CoreEntry.gGameMgr.resumeGame();
			gameObject.SetActive(false);
			return;
		}
    }

    void resetDepth()
    {
        // A depth of 100000 makes this NGUI panel draw above panels of lower depth.
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        panel.depth = 100000;
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Activates the panel with only its background blocking input; nothing is cloned and no target
    /// is stored.
    /// </summary>
    public void ShowMask()
    {
        gameObject.SetActive(true);
        mArrowRoot.SetActive(false);
        mStoryRoot.SetActive(false);
        mSkippeGuidebtn.SetActive(false);
    }

    /// <summary>
    /// Hides the arrow, story and skip button at once, then opens the real guide after the given
    /// delay via Invoke. A null target only schedules the skip button and logs an error.
    /// </summary>
    public void DelayOpenGuidUI(UnityEngine.GameObject obj, float delay = 0.2f)
    {
        if (null == obj)
        {
            ShowSkippeGuidebtn();
            LogMgr.ErrorLog("指引失败！！");
            return;
        }

        gameObject.SetActive(true);

        mOriObject = obj;
        mArrowRoot.SetActive(false);
        mStoryRoot.SetActive(false);
        mSkippeGuidebtn.SetActive(false);

        Invoke("DelayOpenUI", delay);
    }

    public void DelayOpenUI()
    {
        OpenGuildUI(mOriObject);
    }

    public void OpenGuildUI(UnityEngine.GameObject obj)
    {
        // Clones from an earlier guide are hidden first, since they stay under mTransform until
        // DestroyCloneObj runs.
        for (int i = 0; i < mTransform.childCount; i++)
        {
            GameObject child = mTransform.GetChild(i).gameObject;
            child.SetActive(false);
        }

        if (CoreEntry.InFightScene)
        {
            // A fight is paused here and resumed by OnClickItem, OnSkipGuideBtn, the
            // fighting-finish handler or OnDisable.
            CoreEntry.gGameMgr.pauseGame();
            GuidMgr.DoEndTouch();
        }

        GameObject ori = obj;
        mOriObject = ori;

        if (null == ori)
        {
            return;
        }
        mDicItemData.Clear();

        // The clone is parented under mTransform and given the original's world position and
        // rotation, so it appears over the original's spot on this high-depth panel.
        GameObject item = Instantiate(ori) as GameObject;
        item.transform.parent = mTransform;
        item.transform.position = ori.transform.position;
        item.transform.rotation = ori.transform.rotation;
        item.transform.localScale = ori.transform.localScale;
        item.SetActive(true);

        // A clone with this exact name gets a 158 by 158 collider so it can receive touches.
        if (item.name.Equals("thumbAlpha(Clone)"))
        {
			BoxCollider everyBC = item.AddComponent<BoxCollider>(); 
            everyBC.size = new Vector3(158f, 158f, 0f);
        }

        mDicItemData.Add(item, ori);

        // The arrow root takes the original's position and scale, and UpdatePicPos then offsets
        // the story box from it.
        mArrowRoot.transform.position = ori.transform.position;
        mArrowRoot.transform.localScale = ori.transform.localScale;
        mArrowRoot.SetActive(true);

        mStoryRoot.SetActive(true);
        ShowSkippeGuidebtn();
        UpdateStoryText(this.StoryText);

        UpdatePicPos();
        UpdateCanShowPic();

        // Press-type targets use onPress, and because OnPressItem ignores the press state, the
        // step ends on touch-down. AutoBtn adds to the clone's onClick with +=, whereas every
        // other target replaces it.
        if (ori.name.Contains("thumbAlpha") || ori.name.Contains("Container_Skill_05") ||
            ori.name.Contains("Container_Skill_03") || ori.name.Contains("Container_Skill_01") ||
            ori.name.Contains("Container_Skill_02"))
        {
            UIEventListener.Get(item).onPress = this.OnPressItem;
        }
        else if(ori.name.Contains("AutoBtn"))
        {
            UIEventListener.Get(item).onClick += this.OnClickItem;
        }
        else
        {
            UIEventListener.Get(item).onClick = this.OnClickItem;
        }
        mBoxCollider.depth = -1;

        if (obj.name.Equals("PBF_Background2"))
        {
            PlayerBloodFrameImpl impl = item.GetComponent<PlayerBloodFrameImpl>();
            UIEventListener.Get(item).onClick = this.OnClickItem;
        }

        // 坐标指引.
        if (obj.name.Contains("DragRoleRange"))
        {
            // Drag-range targets show an empty frame: the clone's children are hidden and the
            // arrow root is moved to local y -30.
            for (int i = 0; i < item.transform.childCount; i++)
            {
                GameObject child = item.transform.GetChild(i).gameObject;
                child.SetActive(false);
            }

            Vector3 pos = mArrowRoot.transform.localPosition;
            pos.y = -30;
            mArrowRoot.transform.localPosition = pos;
        }

        // 关卡.
        if (obj.name.Contains("stage0"))
        {
            StageCtrl stage = item.transform.GetComponent<StageCtrl>();
            if (null != stage)
            {
                stage.lightPoint.SetActive(false);
            }
        }

        // 必杀计.
        if (obj.name.Equals("Container_Skill_06"))
        {
            // The skill clone hides its rage ball and sets its progress to 1, re-initialising
            // after 0.3 seconds through delayInit.
            GameObject rageBallObj = item.transform.FindChild("progress/RageBallGameObj").gameObject;
            if (null != rageBallObj)
            {
                rageBallObj.SetActive(false);
            }
            ZhuZhanProgress zhuzhan = item.transform.FindChild("progress").GetComponent<ZhuZhanProgress>();
            if (null != zhuzhan)
            {
                zhuzhan.m_progress = 1;
                zhuzhan.Invoke("delayInit", 0.3f);
            }
        }

        this.gameObject.SetActive(true);
        resetDepth();

        // 过场指引.
        if (bGuideSystemFighting)
        {
            // In the system-fighting state these four roots are hidden and the speech waits for
            // the finish events, which reactivate the other three roots and reapply
            // UpdateCanShowPic.
            transform.FindChild("transformRoot").gameObject.SetActive(false);
            transform.FindChild("ArrowRoot").gameObject.SetActive(false);
            transform.FindChild("storyRoot").gameObject.SetActive(false);
            transform.FindChild("Background").gameObject.SetActive(false);
        }
        else if(mSpeechid != 0)
        {
            CoreEntry.gAudioMgr.PlayUISound(mSpeechid);
        }
    }

    private void UpdateCanShowPic()
    {
        mStoryRoot.SetActive(CanShowPic == Configs.Guide.CanShowPicEnum.YES);
    }

    private void UpdatePicPos()
    {
        Vector3 pos = mArrowRoot.transform.localPosition;

        UIPanel panel = gameObject.GetComponent<UIPanel>();
        Vector2 viewSize = panel.GetViewSize();

        // Example: a view height of 720 gives limits of 260 and -260, so an arrow root at (100,
        // 300) with LEFT puts the story box at (-330, 260).
        float topY = viewSize.y / 2 - 100;
        float bottomy = -viewSize.y / 2 + 100;

        // LEFT shifts x by 430 units left and RIGHT by 219 units right; any other value keeps x.
        if (PicPos == Configs.Guide.PicPositonEnum.LEFT)
        {
            pos.x -= 360 + 70;
        }
        else if (PicPos == Configs.Guide.PicPositonEnum.RIGHT)
        {
            pos.x += 109 + 70 + 40;
        }

        if (pos.y > topY)
        {
            pos.y = topY;
        }

        if (pos.y < bottomy)
        {
            pos.y = bottomy;
        }

        mStoryRoot.transform.localPosition = pos;
    }

    private void UpdateStoryText(string txt)
    {
        mStoryText.text = txt;
    }

    /// <summary>
    /// Both press and release reach OnClickItem, and the first call already hides the panel.
    /// </summary>
    private void OnPressItem(GameObject go, bool state)
    {
        this.OnClickItem(go);
    }

    /// <summary>
    /// Ends the step. In a fight the game resumes and FrameManager hides the panel. The tap is
    /// forwarded to the original, the clones are destroyed and the panel is deactivated, then
    /// follow-up events fire according to the target's name.
    /// </summary>
    private void OnClickItem(GameObject go)
    {
        if (CoreEntry.InFightScene)
        {
            CoreEntry.gGameMgr.resumeGame();
            FrameManager.FM.HideUIByName("Guid/GuidPanel");
        }

        GameObject obj;
        if (mDicItemData.TryGetValue(go, out obj))
        {
            // For skill buttons, the clone's events are unregistered and the original's OnClick
            // runs, which requires the original to carry a SkillButtonImpl. Other clones forward
            // the tap only when they lack a UIButton and the original's listener has an onClick.
            SkillButtonImpl skillImpl = go.GetComponent<SkillButtonImpl>();
            if (skillImpl)
            {
                skillImpl.UnRegisterEvent();
                skillImpl = obj.GetComponent<SkillButtonImpl>();
                skillImpl.OnClick();
            }
            else
            {
                UIButton uiBtn = go.GetComponent<UIButton>();
                if (uiBtn == null)
                {
                    if (obj.GetComponent<UIEventListener>() != null &&
                        UIEventListener.Get(obj).onClick != null)
                    {
                        UIEventListener.Get(obj).onClick(obj);
                    }
                }
            }

        }

        DestroyCloneObj();

        mArrowRoot.SetActive(false);

        gameObject.SetActive(false);

		// The two blood-frame targets don't fire the step-end event here.
		if (!go.gameObject.name.Contains("PBF_Background2") && !go.gameObject.name.Contains("BBF_Background"))
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_Step_End, null);
		}
        
        if (go.gameObject.name.Contains("ButtonSkill") && CoreEntry.InFightScene)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_heji, new EventParameter());
        }

        if (go.gameObject.name.Contains("PBF_Background2"))
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_SwitchCaption, new EventParameter());
        }

        if (go.gameObject.name.Contains("Container_Skill_02") && MainRole.Instance.mapid == GuidMgr.Instance.GuideSwitchCaptain)
        {
            GuidMgr.Instance.TriggerStoryFighting(384);
        }
        if (mBossGuid)
        {
            mBossGuid = false;
        }
    }

    private void DestroyCloneObj()
    {
        // Destroys every clone key, but the dictionary keeps its entries until the next
        // OpenGuildUI clears it.
        List<GameObject> allKeys = new List<GameObject>(mDicItemData.Keys);
        for (int i = 0; i < allKeys.Count; i++)
        {
            GameObject objClone = allKeys[i];
            Destroy(objClone);
        }
    }

    /// <summary>
    /// Coroutine that deactivates the panel after 0.5 seconds.
    /// </summary>
    private IEnumerator WaitOneSecondProcess()
    {
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the panel, resumes a fight, then lets GuidMgr handle the skip. The sender is ignored,
    /// so GuideSkip can pass null.
    /// </summary>
    public void OnSkipGuideBtn(GameObject obj)
    {
        gameObject.SetActive(false);

        if (CoreEntry.InFightScene)
        {
            CoreEntry.gGameMgr.resumeGame();
        }
        GuidMgr.Instance.OnSkipGuideBtn();
    }
}
}
