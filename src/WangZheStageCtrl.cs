/*
 * A single stage button. PanelWangZhe's delayInit gives it a StageIndex and a config record, and a
 * click passes that index to the PanelWangZhe found among its parents.
 */
using UnityEngine;
using RENNOTIA;

public class WangZheStageCtrl : MonoBehaviour {

	public UILabel stageName;
    public UILabel m_openLvl;
	public UIButton btnStage;
    public UISliderEx starProgress;
    private PanelWangZhe mChapterCtrl;
    /// <summary>
    /// -1 means no index has been assigned; Start checks for this.
    /// </summary>
    private int m_stageIndex = -1;


    public int StageIndex
    {
        get
        {
            return m_stageIndex;
        }
        set
        {
            m_stageIndex = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        // If Start runs with no index set, adds a warning label 50 units above the button in
        // stageName's font, so the unassigned stage is visible. delayInit assigns the index in the
        // same frame it creates a stage, which is before Start runs.
        if (m_stageIndex < 0)
        {
            UILabel label = NGUITools.AddChild<UILabel>(gameObject);
            label.trueTypeFont = stageName.trueTypeFont;
            label.text = "没有设置index " ;
            label.depth = stageName.depth;
            label.height = 35;
            label.width = 200;
            label.fontSize = stageName.fontSize;
            label.fontStyle = stageName.fontStyle;
            label.transform.localPosition = new Vector3(0, 50, 0);
        }
        UIEventListener.Get(btnStage.gameObject).onClick = this.onStageClick;
        // The parent panel is looked up here, so onStageClick works only after Start has run.
        mChapterCtrl = NGUITools.FindInParents<PanelWangZhe>(gameObject);
    }


    public void onStageClick(GameObject objBtn)
    {
        mChapterCtrl.onStageClick(m_stageIndex);
    }

    public void setStageName(string name)
    {
        stageName.text = name;
    }

    public void setStarNum(int starNum)
    {
       starProgress.CurValue = starNum;
    }

    public void setStarVisible(bool isVisible)
    {
        starProgress.gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// The collider is switched together with the visual state, so a disabled stage also ignores
    /// clicks.
    /// </summary>
    public void setEnabled(bool isEnable)
    {
        if (isEnable)
        {
            btnStage.SetState(UIButtonColor.State.Normal, true);
            btnStage.collider.enabled = true;
        }
        else
        {
            btnStage.SetState(UIButtonColor.State.Disabled, true);
            btnStage.collider.enabled = false;
        }
    }

    public void adjustDepth(int depth)
    {
        NGUITools.AdjustDepth(gameObject, depth);
    }
    /// <summary>
    /// Sets the label, the button's normal sprite and the open-level text, which reads as the level
    /// followed by 级开放.
    /// </summary>
    public void setMapDesc(Configs.Wangzhebaye map)
    {
        stageName.text = map.name;
        btnStage.normalSprite = map.icon;
        m_openLvl.text = (map.level).ToString()+"级开放";
    }
}
