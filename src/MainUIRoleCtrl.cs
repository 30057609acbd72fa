/*
 * Drives the name label for one role model on the main screen: setModel attaches a model,
 * setCardAttr fills in level, name, stars and hint, and removeModel clears it again. While a model
 * is attached, a short repeating invoke projects a bind point on the model into the UI camera so
 * the label sits above it. A random timer plays an idle animation and effect, then returns to
 * standby. Clicking the collider opens the card info panel for the current card. Awake must run
 * before setModel, since setModel turns on the label objects that Awake finds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

//主界面武将标签
public class MainUIRoleCtrl : MonoBehaviour
{
    /// <summary>
    /// Name of the child under the model whose position the label follows; setModel looks it up, so
    /// the model must contain a child with this name.
    /// </summary>
    public  string sBindName = "E_top";

    public GameObject mCollider;
    private UIWidget mColliderWidget;
    private GameObject mLabelObj;
    private GameObject mLabelBGObj;
    public UIStart m_starProgress;
    private GameObject mLabelJuexingObj;
    private string mCardName;
    public GameObject mSpriteHint;
    private int animIndex = 0;
    private GameObject m_actionEffect;

    private  GameObject mRoleModel;
    private AnimationClip[] mAnimationClips;

    private Animation mAnimator;
    private string mStandActionName;
    private int mCardResID;
    
    private Vector3 mTopPos;
    private GameObject m_TextBindObj;
	private Camera m_mainCamera;
    /// <summary>
    /// Counts UpdateNameToModel calls so the repeating invoke can stop itself after a short run.
    /// </summary>
    private int m_InvokeRepeating = 0;
	private RENNOTIA.BaseAttr m_cardAttr;
	
	/// <summary>
	/// Finds the label parts by fixed child paths and hides them all until setModel attaches a
	/// model; the click handler goes on mCollider, which must already be assigned in the inspector.
	/// </summary>
	private void Awake()
    {
        mLabelObj = gameObject.transform.FindChild("LabelBG/Label").gameObject;
        mLabelBGObj = gameObject.transform.FindChild("LabelBG").gameObject;
        m_starProgress = gameObject.transform.FindChild("LabelBG/startProgressBar").gameObject.GetComponent<UIStart>();
        mSpriteHint = gameObject.transform.FindChild("LabelBG/SpriteHint").gameObject;
        mLabelJuexingObj = gameObject.transform.FindChild("LabelBG/JuexingLevel").gameObject;

        mLabelObj.SetActive(false);
        mLabelBGObj.SetActive(false);
        m_starProgress.gameObject.SetActive(false);
        mLabelJuexingObj.SetActive(false);

        UIEventListener.Get(mCollider).onClick = OnGameObjectClick;
    }
	
	/// <summary>
	/// Ignored until a model with an Animation is attached; otherwise it stores the card's resource
	/// ID on CardMgr before switching the nearest PanelMainUI ancestor to the card info panel, so
	/// that panel can read which card to show.
	/// </summary>
	void OnGameObjectClick(GameObject go)
    {
        if (mRoleModel == null || mAnimator == null)
            return;

        CardMgr.Instance.CurCardItemID = mCardResID;
        NGUITools.FindInParents<PanelMainUI>(this.gameObject).GotoPanel("PanelCardInfo");
    }
	
	void Start ()
    {
		
	}
	
	/// <summary>
	/// When the object comes back on, resets the model's scale and rotation and restarts standby
	/// through a short coroutine rather than playing it directly.
	/// </summary>
	void OnEnable()
    {
        if (mRoleModel != null)
        {
            mRoleModel.transform.localScale = new Vector3(1, 1, 1);
            mRoleModel.transform.localRotation = Quaternion.EulerAngles(Vector3.zero);

            mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
            StartCoroutine(DelayPlayAction() );
        }
	}
    /// <summary>
    /// Stops the idle timer and removes its effect so nothing keeps firing or stays attached while
    /// this object is off.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("playIdel");
        if (m_actionEffect != null)
        {
            Destroy(m_actionEffect);
        }
    }

    /// <summary>
    /// Waits a moment, then plays standby and reapplies the stored card attributes so label text,
    /// stars and hint are current; m_cardAttr must already have been set by setCardAttr.
    /// </summary>
    IEnumerator DelayPlayAction()
    {
        yield return new WaitForSeconds(0.001f);
        if (mRoleModel != null)
        {
            mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
            mAnimator.Play("standby");
            setCardAttr(m_cardAttr);
        }
    }

	private void OnDrag(Vector2 delta)
    {
				
        if (mRoleModel != null)
        {
        }
    }
	
	private void OnClick()
    {
        if (mRoleModel == null || mAnimator == null)
            return;
    }
	
	/// <summary>
	/// Attaches a model: finds the bind child and the camera that renders the model's layer, starts
	/// label tracking every 0.01 s, plays standby, shows the label, and schedules the first idle 5
	/// to 20 seconds later, cancelling any earlier schedule.
	/// </summary>
	public void setModel(GameObject roleModel, string standActionName = "standby")
    {
        mRoleModel = roleModel;
        mAnimator = mRoleModel.gameObject.GetComponent<Animation>();

        m_TextBindObj = mRoleModel.gameObject.transform.FindChild(sBindName).gameObject;

        m_mainCamera = NGUITools.FindCameraForLayer(mRoleModel.layer);

        InvokeRepeating("UpdateNameToModel", 0.01f, 0.01f);

        mAnimator.Play("standby");
        mLabelObj.SetActive(true);
        mLabelBGObj.SetActive(true);
        m_starProgress.gameObject.SetActive(true);
        CancelInvoke("playIdel");
        Invoke("playIdel", UnityEngine.Random.Range(5f, 20f));
    }

    /// <summary>
    /// Plays idle once and queues standby after it; replaces any earlier effect with a fresh
    /// idleEfx from the card's display record, parented at the model root. It then reschedules
    /// itself 10 to 20 seconds on, so idles repeat until cancelled; a missing effect is logged and
    /// the reschedule still happens.
    /// </summary>
    void playIdel()
    {
        if (mAnimator != null)
        {
            mAnimator.Play("idle");
            mAnimator.PlayQueued("standby");

            if (m_actionEffect != null)
            {
                Destroy(m_actionEffect);
            }
            UnityEngine.Object eft = RENNOTIA.CoreEntry.gResLoader.Load(m_cardAttr.CreatureDisplayDesc.idleEfx, 0.0f, string.Empty);
            if (eft == null)
            {
                LogMgr.UnityError("CreatureDisplayDesc  没有配置idleEfx    武将:" + m_cardAttr.CreatureDisplayDesc.name);
            }
            else
            {
                m_actionEffect = Instantiate(eft) as GameObject;
                
                m_actionEffect.transform.parent = mAnimator.transform;
                m_actionEffect.transform.localPosition = Vector3.zero;
             
                m_actionEffect.transform.rotation = mAnimator.transform.rotation;
            }
            
            CancelInvoke("playIdel");
            Invoke("playIdel", UnityEngine.Random.Range(10f, 20f));
        }
    }

    /// <summary>
    /// Projects the bind point from the model's camera to screen space, then back into the UI
    /// camera's world, placing the label background at that x and y with z 0; this object follows
    /// only in x. The counter check runs before the increment, so the first run cancels on its 12th
    /// call; the counter is then reset to 0 and raised to 1, so later runs stop on the 11th call.
    /// Every call, including the cancelling one, still updates positions.
    /// </summary>
    void UpdateNameToModel()
    {
        Camera camera = MainPanelMgr.Instance.camera;
        if (m_InvokeRepeating > 10)
        {

            CancelInvoke("UpdateNameToModel");
            m_InvokeRepeating = 0;
        }

        m_InvokeRepeating++;
        if (m_TextBindObj != null && mLabelBGObj != null)
        {
            Vector3 Pos = m_mainCamera.WorldToScreenPoint(m_TextBindObj.transform.position);

            Vector3 NewPos = camera.ScreenToWorldPoint(Pos);
            mTopPos = new Vector3(NewPos.x, NewPos.y, 0.0f);
            mLabelBGObj.transform.position = mTopPos;

            transform.position = new Vector3(NewPos.x, transform.position.y, 0.0f);

        }

    }

    /// <summary>
    /// Builds the label from level, quality color tag and card name; for example, level 12 gives "
    /// Lv.12 " followed by the color tag and the name. It stores the card for later idle effects
    /// and the enable coroutine; the hint sprite shows if the equipment check, the BingShu check or
    /// the upgrade check is true.
    /// </summary>
    public void setCardAttr(BaseAttr cardAttr)
    {
        var record = CsvMgr.Instance.loadFile("Expcard").getRecord<Configs.Expcard>(cardAttr.Level);

        string colorStarLevel = null;
        colorStarLevel = AttrViewUtil.strColorStarLevel[cardAttr.QualityTextIndex];

        var temp = string.Format(" Lv.{0} {1}{2}", cardAttr.Level, colorStarLevel, cardAttr.CardRecord.name);
        setCardName(temp);
        mCardResID = cardAttr.ResID;
        m_cardAttr = cardAttr;
        m_starProgress.CurValue = cardAttr.StarLevel;
        setJuexingLevel(cardAttr);

        CommonTools.SetRenderActive(mSpriteHint.gameObject.transform, EquipCheck.Instance.ISCardTermHint(m_cardAttr.ResID) || BingShuCheck.Instance.ISCardTermHint(m_cardAttr.ResID) || AttrViewUtil.IsCanUpgrade(m_cardAttr));
    }

    public void setCardName(string name)
    {
        mCardName = name;
        if (mLabelObj != null)
        {
            mLabelObj.GetComponent<UILabel>().text = name;
        }
    }
	
	internal void setCardID(int cardResID)
    {
        mCardResID = cardResID;
    }

    /// <summary>
    /// Shows the wakeup level only from star level 8 up: star 7 hides it, star 8 shows it.
    /// </summary>
    internal void setJuexingLevel(BaseAttr cardAttr)
    {
        if (mLabelJuexingObj != null)
        {
            mLabelJuexingObj.SetActive((cardAttr.StarLevel >=8));
            mLabelJuexingObj.GetComponent<UILabel>().text = cardAttr.WakeupLevel.ToString();
        }
    }

    /// <summary>
    /// Detaches the model and hides the label parts; a null mLabelObj means Awake has not found
    /// them yet, so it logs and stops. Clearing the name and ID leaves the label empty for the next
    /// setModel.
    /// </summary>
    internal void removeModel()
    {
        mRoleModel = null;
        if (mLabelObj == null)
        {
            LogMgr.UnityLog("Error removeModel");
            return;
        }
        mLabelObj.SetActive(false);
        mLabelBGObj.SetActive(false);
        m_starProgress.gameObject.SetActive(false);
        mLabelJuexingObj.SetActive(false);

        setCardName(string.Empty);
        setCardID(0);
    }

}
