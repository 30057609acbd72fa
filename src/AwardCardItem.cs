/*
 * Holds one progress-reward slot's widgets and the index, threshold and item id that
 * AcitiveCardPanel assigns. It shows the slot's state: the effect is on only while a reward waits
 * to be claimed, and the icon and quality frame turn gray once claimed.
 */
using UnityEngine;


public class AwardCardItem : MonoBehaviour
{
    public enum EN_STATUS
    {
        EN_NO_FINISH,
        EN_FINISH_NOAWARD,
        EN_GET_AWARD,
    }

    public UISprite mSpriteIcon;
    public UISprite mSpriteQuality;
    public GameObject mBoxEffect;
    public UILabel mProgressLabel;
    public UISprite mSpriteChip;
    public UILabel mChipNumberLabel;

    public int mIndex;
    public int mProcess;
    public int itemid;      //物品ID

    void Awake()
    {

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
    /// Starts from white sprites and a hidden effect, so changing state never leaves tint or effect
    /// from before.
    /// </summary>
    public void SetStatus(EN_STATUS v)
    {
        mSpriteIcon.color = Color.white;
        mSpriteQuality.color = Color.white;
        mBoxEffect.gameObject.SetActive(false);
        if (v == EN_STATUS.EN_NO_FINISH)
        {

        }
        else if (v == EN_STATUS.EN_FINISH_NOAWARD)
        {
            mBoxEffect.gameObject.SetActive(true);
        }
        else if (v == EN_STATUS.EN_GET_AWARD)
        {
            mSpriteIcon.color = Color.gray;
            mSpriteQuality.color = Color.gray;
        }
    }
	
}
