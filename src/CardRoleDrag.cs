/*
 * Lets the player turn a character model by dragging and cycle its actions by clicking. setModel
 * must run first: it caches the model's Animation, collects its clips and starts the stand action.
 * setCardAttr supplies the display record that OnClick reads for voices and effects. Each click
 * plays the next name in actionNames, queues a return to the stand action, and blocks further
 * clicks until that clip's length has passed.
 */
using System;
using UnityEngine;
using RENNOTIA;

public class CardRoleDrag : MonoBehaviour {
    GameObject mRoleModel;
    /// <summary>
    /// Cycled in order by actionNameIndex; positions 0, 1 and 2 pick the idle, skill1 and skill2
    /// voices in OnClick.
    /// </summary>
    string[] actionNames = new string[] { "idle", "skill001", "skill002"};
    AnimationClip[] mAnimationClips;
    Animation mAnimator;
    string mStandActionName;
    GameObject m_actionEffect;
    int animIndex = 0;
    RENNOTIA.BaseAttr m_cardAttr;

    public void setCardAttr(RENNOTIA.BaseAttr cardAttr)
    {
        m_cardAttr = cardAttr;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Time.time at which the current action's clip ends; clicks before then are ignored.
    /// </summary>
    float m_lastActionOverTime = 0;

   
    /// <summary>
    /// Each drag event turns the model a fixed 6 degrees, whatever the drag distance, and the sign
    /// of delta.x picks the direction. For example, delta.x = -15 gives angle -6 and a +6 degree
    /// turn about Y. A zero x delta does nothing, which also keeps the division from running on
    /// zero.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (mRoleModel != null && Math.Abs(delta.x)> 0)
        {
            float angle =  delta.x/Math.Abs(delta.x)*6;
            mRoleModel.transform.Rotate(new Vector3(0,-angle,0));
        }

    }

    void OnClick()
    {
        if (Time.time < m_lastActionOverTime)
            return;

        if (mRoleModel == null ||  mAnimator == null  )
        {
            return;
        }
        LogMgr.UnityLog("mAnimator.clip.name:"+mAnimator.clip.name);

        // The index wraps before use, so the click after "skill002" plays "idle" again.
        if (actionNameIndex >= actionNames.Length)
        {
            actionNameIndex = 0;

        }
        
        // Post-increment leaves actionNameIndex one past the chosen action, which is why the voice
        // checks below subtract 1.
        string actionName = actionNames[actionNameIndex++];
                     
       // Voice and effect are played only while the model is in "standby"; a different stand
       // action skips both.
       if( mAnimator.IsPlaying("standby"))
       {
		   // 音效
		   if (actionNameIndex-1 == 0)
		   {
			   CoreEntry.gAudioMgr.PlayUISound(m_cardAttr.CreatureDisplayDesc.idleVoice);
		   }
		   else if (actionNameIndex-1 == 1)
		   {
			   CoreEntry.gAudioMgr.PlayUISound(m_cardAttr.CreatureDisplayDesc.skill1Voice);
		   }
		   else if (actionNameIndex-1 == 2)
		   {
			   CoreEntry.gAudioMgr.PlayUISound(m_cardAttr.CreatureDisplayDesc.skill2Voice);
		   }
		   
		   // 技能特效
		   if (m_cardAttr.CreatureDisplayDesc.idleEfx.Length > 1 && actionName == "idle")
                {
                    if (m_actionEffect != null)
						UnityEngine.Object.Destroy(m_actionEffect);

					if (m_actionEffect != null)
					{
						UnityEngine.Object.Destroy(m_actionEffect);
                        }
                    UnityEngine.Object effectObj = CoreEntry.gResLoader.Load(m_cardAttr.CreatureDisplayDesc.idleEfx);
                    if (effectObj == null)
                    {
						LogMgr.UnityError("CreatureDisplayDesc  没有配置idleEfx    武将:" + m_cardAttr.CreatureDisplayDesc.name);
                    }
                    else
                    {
                        // The effect is parented to the animated object at its origin with the
                        // same rotation, so it moves and turns with the model.
                        m_actionEffect = UnityEngine.Object.Instantiate(effectObj) as GameObject;
					    m_actionEffect.transform.parent = mAnimator.transform;
					    m_actionEffect.transform.localPosition = Vector3.zero;
					    m_actionEffect.transform.rotation = mAnimator.transform.rotation;
                    }
                }

		   
		   
		   
       }

        
        AnimationClip curClip = mAnimator.GetClip(actionName);
        // A 1.5 second clip clicked at Time.time 10 blocks clicks until 11.5.
        m_lastActionOverTime = curClip.length + Time.time;
		// Blends into the action over 0.2 seconds.
		mAnimator.CrossFade(actionName, 0.2f);
        // Returns to the stand action held in mStandActionName after the action.
        mAnimator.CrossFadeQueued(mStandActionName);

		
    }
	
    /// <summary>
    /// Reset to 0 by setModel, so each new model starts its cycle at "idle".
    /// </summary>
    int actionNameIndex = 0;
	public void setModel(GameObject roleModel, string standActionName)
	{
        this.mRoleModel = roleModel;
        this. mStandActionName = standActionName;
        
		mAnimator = mRoleModel.gameObject.GetComponent<Animation>();

        actionNameIndex = 0;

		// The array has one slot more than the clip count; the unused slot stays null, and
		// findAction skips nulls.
		mAnimationClips = new AnimationClip[mAnimator.GetClipCount() + 1];
        int clipCount = 0;
        foreach (AnimationState state in mAnimator)
        {
            mAnimationClips[clipCount++] = state.clip;
        }

        // A "standby" clip on the model replaces the standActionName passed in.
        if (mAnimator.GetClip("standby") != null)
        {
           mStandActionName = "standby";

        }
		mAnimator.Play(mStandActionName);
        LogMgr.UnityLog("i:"+clipCount +"  length:"+ mAnimationClips.Length);
	}

	/// <summary>
	/// Matches by substring of the clip name, so "skill" is found in "skill001".
	/// </summary>
	public bool findAction(string actionName)
	{
		foreach (AnimationClip clip in mAnimationClips)
		{
			if (clip == null)
			{
				continue;
			}
			
			if (clip.name.IndexOf(actionName) != -1)
			{
				return true;
			}
		}
		
		return false;
	}
}
