/*
 * Places a name plate, star bar, power label and hint sprite over a card model in a team slot, and
 * keeps the model idling. setModel binds a model, plays standby and schedules UpdateNameToModel.
 * That method projects the model's bind point into UI space for a short burst of calls and then
 * stops itself. setCardAttr fills the plate from a BaseAttr, and removeModel hides and clears it.
 * A lock flag driven by LockRoleMgr keeps the flash point off and skips the model reset on enable
 * while its check fails.
 */
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Configs;

//队伍上的卡牌模型
public class CardTeamRoleCtrl : Common_Base
{
    public GameObject mLabelObj;
    public GameObject mLabelBGObj;
    public GameObject m_flashPoint;
    public GameObject m_SpriteTeamFlag;
    public Transform mLockDragRoleFlag;

    public UIStart m_starProgress;
    public UILabel m_LabelGuildName;
    public UILabel m_LabelPower;
    public UISprite m_SpriteHint;

    private string mCardName;
    public GameObject mLabelJuexingObj;
    private int animIndex = 0;
    private GameObject m_actionEffect;
    private GameObject mRoleModel;
    private AnimationClip[] mAnimationClips;
    private Animation mAnimator;
    public string sBindName = "E_top";
    private string mStandActionName;
    private int mCardResID;
    private Vector3 mTopPos;
    private GameObject m_TextBindObj;
    private Camera m_mainCamera;
    private int m_InvokeRepeating = 0;

    private BaseAttr m_cardAttr;
    public int m_index;

    void Awake()
    {
        // Each reference left unset in the Inspector is looked up by child path. A missing child
        // makes FindChild return null, and the .gameObject access then throws.
        if (mLabelObj == null)
        {
            this.mLabelObj = gameObject.transform.FindChild("LabelBG/Label").gameObject;
        }
        if (this.mLabelBGObj == null)
        {
            this.mLabelBGObj = gameObject.transform.FindChild("LabelBG").gameObject;
        }
        if (m_starProgress == null)
        {
            m_starProgress = gameObject.transform.FindChild("LabelBG/StarProgress").gameObject.GetComponent<UIStart>();
        }
        if (m_flashPoint == null)
        {
            this.m_flashPoint = gameObject.transform.FindChild("flashPoint").gameObject;
        }
        if (m_SpriteTeamFlag == null)
        {
            this.m_SpriteTeamFlag = gameObject.transform.FindChild("LabelBG/SpriteTeamFlag").gameObject;
        }
        if (mLockDragRoleFlag == null)
        {
            mLockDragRoleFlag = gameObject.transform.FindChild("LockDragRoleFlag");
        }
        if (this.mLabelJuexingObj == null)
        {
            this.mLabelJuexingObj = gameObject.transform.FindChild("LabelBG/JuexingLevel").gameObject;
        }

    }
    public void SetFlashEnable(bool enable)
    {
        // While the lock flag is shown, the flash point is forced off whatever enable is.
        if (IsLocakDragRoleFlag())
        {
            m_flashPoint.SetActive(false);
            return;
        }
        this.m_flashPoint.SetActive(enable);
    }

    //出战队伍，显示或隐藏
    public void SetTeamFlagEnable(bool flag)
    {
        if (this.m_SpriteTeamFlag != null)
        {
            this.m_SpriteTeamFlag.SetActive(flag);
        }
    }

    void Start()
    {
    }


    void OnEnable()
    {
        // Team flag and flash start hidden on every enable. A locked slot returns early, so its
        // model is not reset and the awakening label keeps its state.
        SetTeamFlagEnable(false);
        SetFlashEnable(false);

        if (IsLocakDragRoleFlag())
        {
            return;
        }
        if (mRoleModel != null)
        {
            // Resets scale and rotation, then replays standby after a short wait with the
            // Animation fetched again.
            mRoleModel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            mRoleModel.transform.localRotation = Quaternion.EulerAngles(Vector3.zero);
            mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
            StartCoroutine(DelayPlayAction());
        }
        
        mLabelJuexingObj.SetActive(false);
    }

    /// <summary>
    /// Has a side effect: while LockRoleMgr.LockRoleFubenPass() is false it shows the lock flag and
    /// returns true; otherwise it hides the flag and returns false. With no flag object it returns
    /// false without checking.
    /// </summary>
    private bool IsLocakDragRoleFlag()
    {
        if (mLockDragRoleFlag == null)
        {
            return false;
        }
        if (!LockRoleMgr.LockRoleFubenPass())
        {
            mLockDragRoleFlag.gameObject.SetActive(true);
            return true;
        }
        else
        {
            mLockDragRoleFlag.gameObject.SetActive(false);
            return false;
        }
    }

    IEnumerator DelayPlayAction()
    {
        yield return new WaitForSeconds(0.001f);
        if (mRoleModel != null)
        {
            mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
            mAnimator.Play("standby");
        }
    }

    void OnDrag(Vector2 delta)
    {
    }

    void OnClick()
    {
    }
    public Animation Animator
    {
        get
        {
            return this.mAnimator;
        }
        set
        {
            this.mAnimator = value;
        }
    }
    public int CardId
    {
        get
        {
            return this.mCardResID;
        }
    }

    public void setModel(GameObject roleModel, string standActionName = "standby", Camera camera = null)
    {
        // Awake is called directly when the labels are not found yet, since Unity does not run
        // Awake on an object that has never been active.
        if (this.mLabelObj == null)
        {
            Awake();
        }

        mRoleModel = roleModel;
        mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
        // roleModel must contain a child named by sBindName, E_top by default; otherwise FindChild
        // returns null and this line throws. Without a camera argument, Camera.mainCamera does the
        // projection.
        m_TextBindObj = mRoleModel.gameObject.transform.FindChild(sBindName).gameObject;
        if (camera != null)
            m_mainCamera = camera;
        else
        m_mainCamera = Camera.mainCamera;
        this.InvokeRepeating("UpdateNameToModel", 0.001f, 0.001f);
        mAnimator.Play("standby");
        mLabelObj.SetActive(true);
        mLabelBGObj.SetActive(true);
        if (m_LabelPower != null)
            m_LabelPower.gameObject.SetActive(true);
    }
    /// <summary>
    /// m_InvokeRepeating counts calls. Starting from 0, the twelfth call sees 11, cancels the
    /// repeat, resets to 0 and still places the plate once more, leaving the counter at 1. The next
    /// setModel therefore gets eleven calls.
    /// </summary>
    private void UpdateNameToModel()
    {
        Camera uiCamera = MainPanelMgr.Instance.camera;
        if (m_InvokeRepeating > 10)
        {
            base.CancelInvoke("UpdateNameToModel");
            m_InvokeRepeating = 0;
        }
        m_InvokeRepeating++;

        if (m_TextBindObj != null && mLabelBGObj != null)
        {
            // The bind point goes to screen space through the model camera and back to world space
            // through the UI camera. z is then set to 0 in world and local space.
            Vector3 topPos = m_mainCamera.WorldToScreenPoint(m_TextBindObj.transform.position);
            Vector3 temp = uiCamera.ScreenToWorldPoint(topPos);

            mTopPos = new Vector3(temp.x, temp.y, 0);
            mLabelBGObj.transform.position = mTopPos;
            mLabelBGObj.transform.localPosition = new Vector3(mLabelBGObj.transform.localPosition.x, mLabelBGObj.transform.localPosition.y, 0);

            // The control follows the model horizontally only and keeps its own y.
            transform.position = new Vector3(temp.x, transform.position.y, 0);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        }
    }

    public BaseAttr CardAttr
    {
        get
        {
            return m_cardAttr;
        }
        set
        {
            m_cardAttr = value;
        }
    }

    public void setCardAttr(BaseAttr cardAttr)
    {
        CsvTable table = CsvMgr.Instance.loadFile("Expcard");
        Configs.Expcard rec = table.getRecord<Expcard>(cardAttr.Level);
        string strColorName = AttrViewUtil.strColorStarLevel[cardAttr.QualityTextIndex];
        // Level 12, for example, gives " Lv.12 " with a leading space, followed by the colour
        // prefix picked by QualityTextIndex and then the card name.
        string strName = string.Format(" Lv.{0} {1}{2}", cardAttr.Level, strColorName, cardAttr.CardRecord.name);
        this.setCardName(strName);
        mCardResID = cardAttr.ResID;
        this.CardAttr = cardAttr;
        m_starProgress.CurValue = cardAttr.StarLevel;
        this.setJuexingLevel(cardAttr);
        if (m_SpriteHint != null)
        {
            // The hint sprite shows when any of the equipment, BingShu or upgrade checks reports
            // something for this card.
            m_SpriteHint.gameObject.SetActive(EquipCheck.Instance.ISCardTermHint(mCardResID)
                || BingShuCheck.Instance.ISCardTermHint(mCardResID)
                || AttrViewUtil.IsCanUpgrade(CardAttr));
        }
    }
    public void setCardName(string name)
    {
        mCardName = name;
        if (mLabelObj != null)
            mLabelObj.GetComponent<UILabel>().text = name;
    }
    public void setGuildName(string str)
    {
        if (m_LabelGuildName != null)
        {
            m_LabelGuildName.text = str;
        }
    }
    public void setPower(int power)
    {
        if (m_LabelPower != null)
        {
            m_LabelPower.text = power.ToString();
        }
    }

    internal void setCardID(int cardResID)
    {
        mCardResID = cardResID;
    }

    internal void setJuexingLevel(BaseAttr cardAttr)
    {
        if (mLabelJuexingObj != null)
        {
            // The awakening level is shown only from star level 8, the same threshold CardTeamItem
            // uses.
            mLabelJuexingObj.SetActive(cardAttr.StarLevel >= 8);
            mLabelJuexingObj.GetComponent<UILabel>().text = cardAttr.WakeupLevel.ToString();
        }
    }

    internal void removeModel()
    {
        // The model reference is cleared even when the labels were never found. Otherwise the
        // plate is hidden and the name, ID and attributes reset to empty, 0 and null.
        mRoleModel = null;
        if (mLabelObj == null)
        {
            LogMgr.UnityLog("Error removeModel");
            return;
        }
        this.mLabelObj.SetActive(false);
        this.mLabelBGObj.SetActive(false);
        this.mLabelJuexingObj.SetActive(false);
        if (m_LabelPower != null)
            m_LabelPower.gameObject.SetActive(false);

        this.setCardName(string.Empty);
        this.setCardID(0);
        this.CardAttr = null;
    }
}
