/*
 * Shows a newly opened system's icon and name sprites from the static sUpNewCfg, which must be set
 * before the panel is enabled. Enabling plays the scale-in tween on ScaleContainer. A click on
 * mBackground plays the scale-out tween, whose end deactivates the object and, while the level
 * guide trigger is on, opens the configured panel. For GuideToMainUI 2, enabling and disabling
 * send GE_Guide_OpenNewFunc with 0 and 1.
 */
using Configs;
using RENNOTIA;
using UnityEngine;

/// <summary>
/// UI内嵌脚本，升级开放面板
/// </summary>
public class LevelUpOpenSystem : PanelBase
{
    /// <summary>
    /// 全屏点关闭节点
    /// </summary>
    public GameObject mBackground;

    /// <summary>
    /// 系统显示图标
    /// </summary>
    public UISprite mSysIcon;

    /// <summary>
    /// 系统显示图标的名字
    /// </summary>
    public UISprite mSysIconName;

    /// <summary>
    /// 配置信息
    /// </summary>
    public static LevelUpOpenNews sUpNewCfg;

    /// <summary>
    /// 开始动画缩放显示元素
    /// </summary>
    public void StartTweenScale()
    {
        // InitData runs before the tween and again when it finishes, so the sprites are already
        // set while the container scales in.
        InitData();
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    /// <summary>
    /// 初始化完成_一个Item初始化完成后补上状态显示
    /// </summary>
    /// <param name="obj">
    /// 触发指向对象
    /// </param>
    private void OnWindowShowFinish(GameObject obj)
    {
        InitData();
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    public void InitData()
    {
        // With no config, the sprites keep whatever they showed before.
        if (null != sUpNewCfg)
        {
            mSysIcon.spriteName = sUpNewCfg.icon;
            mSysIconName.spriteName = sUpNewCfg.NameIcon;
            mSysIcon.MakePixelPerfect();
            mSysIconName.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 隐藏结束回调(跳转界面所在)
    /// </summary>
    /// <param name="obj">
    /// 触发指向对象
    /// </param>
    private void OnHideFinish(GameObject obj)
    {
        // Deactivating here runs OnDisable, which sends the closing guide event for GuideToMainUI
        // 2.
        gameObject.SetActive(false);
        ////---虚拟的引导,创建属于自己的跳转界面
        if (GuidMgr.Instance.BLevelGuidTrigger)
        {
            // GuideToMainUI 1 or 2 always opens PanelName. Any other value first tries to return
            // to the previous panel and opens PanelName only when that returns false.
            if (sUpNewCfg.GuideToMainUI == 1)
            {
                MainPanelMgr.Instance.ShowPanel(sUpNewCfg.PanelName);
            }
            else if (sUpNewCfg.GuideToMainUI == 2)
            {
                MainPanelMgr.Instance.ShowPanel(sUpNewCfg.PanelName);
            }
            else if (!MainPanelMgr.Instance.ReturnPrePanel())
            {
                MainPanelMgr.Instance.ShowPanel(sUpNewCfg.PanelName);
            }
        }
    }

    /// <summary>
    /// Awake Mono函数
    /// </summary>
    private void Awake()
    {
        if (mBackground != null)
        {
            UIEventListener.Get(mBackground).onClick += OnReturn;
        }
    }

    /// <summary>
    /// OnEnable Mono函数
    /// </summary>
    private void OnEnable()
    {
        StartTweenScale();

        if (sUpNewCfg.GuideToMainUI == 2)
        {
            EventParameter parameter = new EventParameter();
            parameter.intParameter1 = 0;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_OpenNewFunc, parameter);
        }
    }

    /// <summary>
    /// OnDisable Mono函数
    /// </summary>
    private void OnDisable()
    {
        if (sUpNewCfg.GuideToMainUI == 2)
        {
            EventParameter parameter = new EventParameter();
            parameter.intParameter1 = 1;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_OpenNewFunc, parameter);
        }
    }

    /// <summary>
    /// 点击背景关闭
    /// </summary>
    /// <param name="obj">
    /// 背景节点
    /// </param>
    public void OnReturn(GameObject obj)
    {
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
