/*
 * Represents one stage button inside a chapter page. setMapDesc fills the name, the highlight
 * point and the sprite atlas from a map record. refreshLightPoint re-checks the highlight against
 * PanelChooseStage.s_lightPointMapID. Clicks are forwarded, with this stage's index, to the
 * enclosing ChapterCtrl, which is found one frame after each enable. setEnabled switches between a
 * white tint and a grey tint with an atlas named after the current atlas plus "_hui".
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;


public class StageCtrl : MonoBehaviour {
    /// <summary>
    /// -1 until StageIndex is set; this is the value passed to the chapter on click.
    /// </summary>
    private int m_stageIndex = -1;
    public UILabel stageName;
    public UISprite btnStage;

    public UISliderEx starProgress;
    public GameObject lightPoint;
    private ChapterCtrl mChapterCtrl;
    private Configs.MapDesc m_curMap = null;
    public int StageIndex
    {
        get { return m_stageIndex; }
        set { m_stageIndex = value; }
    }

    /// <summary>
    /// Hides the highlight at creation so that only setMapDesc and refreshLightPoint can turn it
    /// on.
    /// </summary>
    private void Awake()
    {
        lightPoint.SetActive(false);
    }

    private void Start()
    {
        // Subscribed in Start rather than OnEnable, so the handler is added once even if the
        // object is enabled many times.
        UIEventListener.Get(gameObject).onClick += onStageClick;
    }
    private void OnEnable()
    {
        StartCoroutine(delayInit());
    }
    /// <summary>
    /// Waits for the end of the frame so that parenting is complete before the ChapterCtrl is
    /// searched for in the parents. Clicks made before then are ignored by the null check.
    /// </summary>
    private IEnumerator delayInit()
    {
        yield return new WaitForEndOfFrame();
        mChapterCtrl = NGUITools.FindInParents<ChapterCtrl>(gameObject);
    }

    public void onStageClick(GameObject obj)
    {
        if(null!= mChapterCtrl)
		{
            mChapterCtrl.onStageClick(m_stageIndex);
        }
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
        CommonTools.SetRenderActive(starProgress.transform, isVisible);
    }

    /// <summary>
    /// Enabled: white tint and the current atlas. Disabled: a 0.6 grey tint, the atlas whose name
    /// is the current one with "_hui" appended (for example "stageA" becomes "stageA_hui"), and
    /// frame "0". Both branches rebuild the sprite animation's frame list.
    /// </summary>
    public void setEnabled(bool isEnable)
    {
        if (isEnable)
        {
            btnStage.color = Color.white;
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            collider.enabled = true;
            btnStage.GetComponent<UISpriteAnimation>().RebuildSpriteList();
        }
        else
        {
            btnStage.color = new Color(0.6f, 0.6f, 0.6f,1);
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            collider.enabled = true;
            SetAtlas(btnStage.atlas.name + "_hui");
            btnStage.spriteName = "0";
            btnStage.GetComponent<UISpriteAnimation>().RebuildSpriteList();
        }
    }
    public void adjustDepth(int depth)
    {
        NGUITools.AdjustDepth(gameObject, depth);
    }
    /// <summary>
    /// The sprite animation is paused while the atlas is swapped and then restarted from frame "0".
    /// The stage is highlighted when its map is either the highlight map or the pending jump map.
    /// </summary>
    public void setMapDesc(Configs.MapDesc map)
    {
        m_curMap = map;
        btnStage.GetComponent<UISpriteAnimation>().enabled = false;
        stageName.text = map.name;
        if (PanelChooseStage.s_lightPointMapID == map.iD || PanelChooseStage.s_jumpToMapID == map.iD)
        {
            lightPoint.SetActive(true);
        }
        else
        {
            lightPoint.SetActive(false);
        }
		SetAtlas(map.mapPicture);
		btnStage.spriteName = "0";
		btnStage.GetComponent<UISpriteAnimation>().enabled = true;

    }
    /// <summary>
    /// Uses m_curMap, so setMapDesc must run first. Unlike setMapDesc, it checks only the highlight
    /// ID and not the jump ID.
    /// </summary>
    public void refreshLightPoint()
    {
        if (PanelChooseStage.s_lightPointMapID == m_curMap.iD)
        {
            lightPoint.SetActive(true);
        }
        else
        {
            lightPoint.SetActive(false);
        }

    }
    /// <summary>
    /// Loads an atlas prefab by name, renames the loaded object to sourceName, and uses its
    /// UIAtlas. When nothing is found, only the current atlas is renamed and its sprites stay the
    /// same.
    /// </summary>
    private void SetAtlas(string sourceName)
    {
        Object res = CoreEntry.gResLoader.LoadResource("UI/Atlas/StagePanel/stageIcon/" + sourceName);
        if (res != null)
        {
            res.name = sourceName;
            btnStage.atlas = (res as GameObject).GetComponent<UIAtlas>();
        }
        else
        {
            btnStage.atlas.name = sourceName;
        }
    }
}
