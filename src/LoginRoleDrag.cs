/*
 * Shows the hero model on the role-selection screen, lets the player spin it by dragging, and
 * plays a short action with a voice line and an effect when it is clicked. The owner must call
 * setModel, setCardAttr and SetPinTai before input arrives. OnDrag turns the model and its
 * platform together. OnClick cycles through actionNames, blocks further clicks for a fixed time,
 * and then cross-fades back to "standby".
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using System;

/// <summary>
/// 选角色界面的武将3D模型
/// </summary>
public class LoginRoleDrag : MonoBehaviour
{
    private int animIndex;
    /// <summary>
    /// Clicks walk through these names in order and wrap around, so the first click plays "idle",
    /// then "skill001", then "skill002".
    /// </summary>
    string[] actionNames = new string[] { "idle", "skill001" ,"skill002"};
    GameObject m_actionEffect;
    /// <summary>
    /// The Time.time before which OnClick ignores clicks, so one action can finish before the next
    /// starts.
    /// </summary>
    float m_lastActionOverTime = 0.0f;
    int actionNameIndex = 0;
    BaseAttr m_cardAttr = null;

    /// <summary>
    /// Maps a card record id to three sound ids, one for each entry of actionNames at the same
    /// index.
    /// </summary>
    public Dictionary<int, List<int>> mVoice = new Dictionary<int, List<int>>();
    GameObject mPinTai;
    GameObject mRoleModel;
    AnimationClip[] mAnimationClips;
    Animation mAnimator;
    string mStandActionName;
    // Use this for initialization
    void Start()
    {     
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnDrag(Vector2 delta)
    {
        if (mRoleModel != null)
        {
            float deltax = 0.0f;
            if (Math.Abs(delta.x) > 0.0f)
            {
                // Only the sign of the drag is used, so every drag event turns the model by
                // exactly 4 degrees; for example, delta.x = -12 gives deltax = -4 and a +4 degree
                // turn around Y.
                deltax = delta.x / (Math.Abs(delta.x)) * 4.0f;
                mRoleModel.transform.Rotate(new Vector3(0, -deltax, 0));

                if (mPinTai != null)
                {
                    // The platform gets the same rotation so that it stays lined up with the
                    // model.
                    mPinTai.transform.Rotate(new Vector3(0, -deltax, 0));
                }

            }            
        }
    }

    void OnClick()
    {
        if(Time.time < m_lastActionOverTime)
        {
            return;
        }
        if (mRoleModel == null || mAnimator == null)
        {
            return;
        }

        //初始化音效
        if(mVoice.Count == 0)
        {
            // Filled once, on the first click that gets past the guards above; later clicks reuse
            // it.
            List<int> vList = new List<int>();
            vList.Add(1002901);
            vList.Add(1002904);
            vList.Add(1002905);
            List<int> dList = new List<int>();
            dList.Add(1001201);
            dList.Add(1001205);
            dList.Add(1001204);
            mVoice.Add(29, vList);
            mVoice.Add(12, dList);
        }

        LogMgr.UnityLog("mAnimator.clip.name:" + mAnimator.clip.name);

        // Wraps the index back to the first action after the last one has played.
        if (actionNameIndex >= actionNames.Length)
        {
            actionNameIndex = 0;
        }

        // The index is advanced here, so the voice lookup below reads actionNameIndex - 1 to reach
        // the action just chosen.
        string actionName = actionNames[actionNameIndex++];
        LogMgr.UnityLog("actionNames : " + actionName);

        // The voice and the idle effect are started only when the model is resting in "standby";
        // otherwise only the animation is queued.
        if (mAnimator.IsPlaying("standby"))
        {
            List<int> voiceList = null;
            if(mVoice.TryGetValue(m_cardAttr.CardRecord.id, out voiceList))
            {
                CoreEntry.gAudioMgr.PlayUISound(voiceList[actionNameIndex - 1]);
                LogMgr.UnityLog("volice : " + voiceList[actionNameIndex - 1]);
            }
            else
            {
                LogMgr.LogError("登录播放音效失败");
            }
            // Any earlier effect is destroyed first, so at most one idle effect hangs under the
            // animator at a time.
            if (m_cardAttr.CreatureDisplayDesc.idleEfx.Length > 1 && actionName == "idle")
            {
                if (m_actionEffect != null)
                {
                    GameObject.Destroy(m_actionEffect);
                }
                UnityEngine.Object prefab = CoreEntry.gResLoader.Load(m_cardAttr.CreatureDisplayDesc.idleEfx, 0, string.Empty, true);
                m_actionEffect = GameObject.Instantiate(prefab) as GameObject;
                m_actionEffect.transform.parent = mAnimator.transform;
                m_actionEffect.transform.localPosition = Vector3.zero;
                m_actionEffect.transform.rotation = mAnimator.transform.rotation;
            }
        }

        
            var over = mAnimator.GetClip(actionName);
            // Locks out clicks for 1.63 seconds whatever the length of the clip.
            m_lastActionOverTime = 1.63f + Time.time;

            //播放完特效的动作以后再播放动作
            mAnimator.CrossFade(actionName, 0.2f);
            // Queues "standby" so the model returns to its rest pose once the chosen action ends.
            mAnimator.CrossFadeQueued("standby");
          
    }

    public void setCardAttr(BaseAttr cardAttr)
    {
        m_cardAttr = cardAttr;
    }

    public void SetPinTai(GameObject pintai)
    {
        mPinTai = pintai;
    }

    public void setModel(GameObject roleModel, string standActionName)
    {
        mRoleModel = roleModel;
        mStandActionName = standActionName;
        mAnimator = mRoleModel.gameObject.GetComponent<Animation>();
    }


    public bool findAction(string actionName)
    {
        if (mAnimationClips == null)
        {
            return false;
        }

        foreach (var item in mAnimationClips)
        {
            if (item == null)
            {
                continue;
            }

            // A clip matches when its name merely contains actionName, so "skill" would match
            // "skill001".
            if (item.name.IndexOf(actionName) != -1)
            {
                return true;
            }

        }

        return false;
    }
}
