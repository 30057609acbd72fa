/*
 * Plays the role level-up panel. Each enable or showLevel call runs playAnim, which first blanks
 * the labels. It then fills in the old and new level, the previous tili and huoli values and the
 * next unlockable function from the LevelUpOpenNews table, and tweens the current values in. Until
 * that coroutine finishes, onBtnOK ignores clicks. Afterwards it hides the panel, opens the main
 * UI when a MainUIConfig row is triggered by the new level, and raises the level-up event.
 */
using Configs;
using RENNOTIA;
using UnityEngine;
using System.Collections;

public class ResultRoleLevelUp : PanelBase
{
    public UILabel m_levelUpPre;
    public UILabel m_levelUpNext;
    public UILabel m_TiLiPre;
    public UILabel m_TiLiAdd;
    public UILabel m_NaiLiPre;
    public UILabel m_NaiLiAdd;
    public UIButton m_btnOk;
    public UISprite m_spritePoint;
    public GameObject m_contentParent;
    public UILabel m_nextFuncName;
    public UILabel m_nextFuncLvl;

    private int m_level;
    public int Level
    {
        get { return m_level; }
        set { m_level = value; }
    }

    private float ANIM_TIME = 0.3f;

    private bool isAnimationOver = false;

    public void showLevel(int level)
    {
        // The passed level is stored, but playAnim replaces Level with MainRole's level after its
        // first wait.
        Level = level;
        StartCoroutine(playAnim());
    }
    void Start()
    {
    }

    void OnEnable()
    {
        StartCoroutine(playAnim());
    }

    void OnDisable()
    {
    }

    LevelUpOpenNews findNewFunc(int level)
    {
        // Returns the first table row whose level equals the argument, or null.
        CsvTable table = CsvMgr.Instance.loadFile("LevelUpOpenNews");
        for (int i = 0; i < table.mList.Count; i++){
            LevelUpOpenNews dat = (LevelUpOpenNews)table.mList[i];
            if (dat.level == level) {
                return dat;
            }
        }
        return null;
    }

    LevelUpOpenNews findNextFunc(int level)
    {
        // Returns the first row, in table order, whose level is above the argument, or null; with
        // rows at 5, 10 and 15 and a level of 10, it returns the 15 row.
        CsvTable table = CsvMgr.Instance.loadFile("LevelUpOpenNews");
        for (int i = 0; i < table.mList.Count; i++){
            LevelUpOpenNews dat = (LevelUpOpenNews)table.mList[i];
            if (dat.level > level) {
                return dat;
            }
        }
        return null;
    }
    

    IEnumerator playAnim()
    {
        isAnimationOver = false;
        
        m_contentParent.SetActive(false);
        m_levelUpPre.alpha = 0;
        m_levelUpNext.alpha = 0;
        m_spritePoint.alpha = 0;
        m_NaiLiAdd.text = string.Empty;
        m_TiLiAdd.text = string.Empty;
        m_nextFuncName.text = string.Empty;
        m_nextFuncLvl.text = string.Empty;

        yield return new WaitForSeconds(0.5f);
        Level = MainRole.Instance.level;
        // Level is clamped to at least 1 so the previous-level label never drops below 0; level 10
        // shows 9 and 10.
        if (Level < 1) {
            Level = 1;
        }
        m_levelUpPre.text = string.Empty + (Level-1);
        m_levelUpNext.text = string.Empty + Level;
        m_contentParent.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        LevelUpOpenNews newFunc = findNewFunc(Level);
        LevelUpOpenNews nextFunc = findNextFunc(Level);

        ExpChar record = CsvLoader.GetRecordExpChar(Level);
        
        // Previous values are the current ones minus the per-level gain in the ExpChar row,
        // floored at 0; tili 50 with tiliAdd 8 shows 42.
        m_TiLiPre.text = Mathf.Max(0,MainRole.Instance.tili - record.tiliAdd).ToString();
        m_NaiLiPre.text = Mathf.Max(0, MainRole.Instance.huoli - record.huoliAdd).ToString();

        float levelWait = 0.1f;
        yield return new WaitForSeconds(0.3f);

        // The old level, m_spritePoint and the new level fade in one after another, 0.1 s each.
        TweenAlpha.Begin(m_levelUpPre.gameObject, levelWait, 1);
        yield return new WaitForSeconds(levelWait);
        
        TweenAlpha.Begin(m_spritePoint.gameObject, levelWait, 1);
        yield return new WaitForSeconds(levelWait);

        TweenAlpha.Begin(m_levelUpNext.gameObject, levelWait, 1);
        yield return new WaitForSeconds(levelWait);

        

        if (newFunc != null) {
        }
        if (nextFunc != null) {
            m_nextFuncName.text = nextFunc.name;
            m_nextFuncLvl.text = nextFunc.level.ToString();
        }
        TweenNumberChange tweenNumber;
        // The two add labels count up from 0 to the current values over 0.6 s, started 0.2 s
        // apart.
        tweenNumber = TweenNumberChange.Begin(m_TiLiAdd.gameObject, 0.6f, 0, MainRole.Instance.tili);
        yield return new WaitForSeconds(0.2f);
        tweenNumber = TweenNumberChange.Begin(m_NaiLiAdd.gameObject, 0.6f, 0, MainRole.Instance.huoli);
        yield return new WaitForSeconds(0.2f);
        
        // Clicks on OK are accepted from here on.
        isAnimationOver = true;
      
    }

    public void OpenNewFunction()
    {
        CsvTable table = CsvMgr.Instance.getTable("MainUIConfig");
        int lvl = MainRole.Instance.level;
        // Only the first row with TriggerType 1 whose TriggerValue equals the level acts. In a
        // fight scene the main UI name is stored for later instead of the panel being shown now.
        for (int i = 0; i < table.mList.Count; i++)
        {
            MainUIConfig m = table.mList[i] as MainUIConfig;
            if (m == null)
                continue;
            // 等级建筑开放
            if (m.TriggerType == 1 && lvl == m.TriggerValue)
            {
                if (CoreEntry.InFightScene)
                {
                    CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
                }
                else
                {
                    MainPanelMgr.Instance.ShowPanel("PanelMainUI");
                }
                break;
            }
        }
    }

    public void onBtnOK()
    {
        // Clicks made while playAnim is still running are ignored.
        if (isAnimationOver == false)
        {return;}
        this.gameObject.SetActive(false);
        OpenNewFunction();
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_ONLEVELUP, null);
    }
    
    IEnumerator AnimationLeave()
    {
        // Children get PlayLeaveAnimation with 0.3 s, and the wait adds 0.1 s before hiding. Here
        // the event is raised before OpenNewFunction, the reverse of the order in onBtnOK.
        BroadcastMessage("PlayLeaveAnimation", ANIM_TIME);
        yield return new WaitForSeconds(ANIM_TIME + 0.1f);
        gameObject.SetActive(false);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_ONLEVELUP, null);
        OpenNewFunction();
    }

    public void OnClick()
    {
        // Hides the panel without opening functions or raising the level-up event, unlike onBtnOK.
        this.gameObject.SetActive(false);
    }

}
