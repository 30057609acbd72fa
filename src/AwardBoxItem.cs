/*
 * Shows a reward box in one of three states: closed, closed with its effect lit while the reward
 * waits to be claimed, or open once claimed. Awake sets it to closed.
 */
using UnityEngine;


public class AwardBoxItem : MonoBehaviour
{
    public enum EN_STATUS
    {
        EN_NO_FINISH,
        EN_FINISH_NOAWARD,
        EN_GET_AWARD,
    }

    public UISprite mSpriteBox;
    public GameObject mBoxEffect;
    public UILabel mProgressLabel;
    public int mIndex;

    public string mstrboxlose = "box_close";
    public string mstrboxopen = "box_open";

    void Awake()
    {
        mSpriteBox.spriteName = mstrboxlose;
    }

	void Start () 
    {
	
	}

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Resets to closed with no effect before applying the state, so each call fully sets the look
    /// whatever the earlier state was.
    /// </summary>
    public void SetStatus(EN_STATUS v)
    {
        mBoxEffect.SetActive(false);
        mSpriteBox.spriteName = mstrboxlose;
        if(v ==EN_STATUS.EN_NO_FINISH)
        {

        }
        else if (v == EN_STATUS.EN_FINISH_NOAWARD)
        {
            mBoxEffect.SetActive(true);
        }
        else if (v == EN_STATUS.EN_GET_AWARD)
        {
            mSpriteBox.spriteName = mstrboxopen;
        }
    }
	
}
