/*
 * Health frame for one player in a PvP fight. The manager assigns a player object through Player,
 * which fills in the icon, level, frame and health. After that the frame listens for global
 * EventToUI events and reacts only to those whose Arg2 is its own player. A death event starts a
 * revive countdown that Update drains each frame, filling a sprite and showing the whole seconds
 * left.
 */
using UnityEngine;
using System;
using RENNOTIA;

public class PvpPlayerBlood : MonoBehaviour
{
    /// <summary>
    /// Slot number written into the player's PlayerObject.UIIndex when Player is set.
    /// </summary>
    public int mIndex = 0;

    public UILabel m_LabelLevel;

    public UISprite m_SpriteReviveFill;

    public UILabel m_LabelReviveTime;

	UISprite bloodSlider;
	AtlasCircleMask playerIcon;
    UISprite frameIcon;

    /// <summary>
    /// Second health bar, hidden unless an EU_SETPLAYERBLOODVALUE2 value is larger than the main
    /// bar's fill.
    /// </summary>
    UISprite bloodSlider2;
    GameObject sliderObj2;

    UISprite m_sprite;

    private GameObject m_DeathFlagObj;	

	void Awake()
	{		
		GameObject a =  gameObject.transform.Find("PBF_BloodBack/PBF_SliderBlood").gameObject;
		bloodSlider = a.GetComponent<UISprite>();

        sliderObj2 = gameObject.transform.Find("PBF_BloodBack/PBF_SliderBlood2").gameObject;
        bloodSlider2 = sliderObj2.GetComponent<UISprite>();

		GameObject b = gameObject.transform.Find("PBF_PlayerIcon").gameObject;
		playerIcon = b.GetComponent<AtlasCircleMask>();

        GameObject c = gameObject.transform.Find("Sprite_BG").gameObject;
        frameIcon = c.GetComponent<UISprite>();

		m_DeathFlagObj = transform.FindChild ("Death").gameObject;
    }

    void Start()
    {
        m_SpriteReviveFill.fillAmount = 0;
        m_LabelReviveTime.gameObject.SetActive(false);

        EventToUI.RegisterEvent("EU_SETPLAYERBLOODVALUE",OnEventBloodChange);
        EventToUI.RegisterEvent("EU_SETPLAYERBLOODVALUE2", OnEventBloodChange2);
        EventToUI.RegisterEvent("EU_PLAYER_DEATH", OnEventPlayerDeath);

        m_sprite = GetComponent<UISprite>();

        bloodSlider2.fillAmount = 0;
        sliderObj2.SetActive(false);
    }

    void OnDestroy()
    {
        EventToUI.UnRegisterEvent("EU_SETPLAYERBLOODVALUE", OnEventBloodChange);
        EventToUI.UnRegisterEvent("EU_SETPLAYERBLOODVALUE2", OnEventBloodChange2);
        EventToUI.UnRegisterEvent("EU_PLAYER_DEATH", OnEventPlayerDeath);
    }

    void OnEnable()
    {
        // Resets the revive display each time the frame is shown, so a countdown left over from an
        // earlier fight does not carry over.
        m_SpriteReviveFill.fillAmount = 0;
        m_LabelReviveTime.gameObject.SetActive(false);
        m_ReviveStartTime = 0;
        m_ReviveTime = 0;
        m_DeathFlagObj.SetActive(false);
    }

	private GameObject m_Player = null;

    public GameObject Player
    {
        get
        {
            return m_Player;
        }
        set
        {
            m_Player = value;

            // A null player hides the whole frame by setting the root sprite's alpha to zero, and
            // skips all other updates.
            if (m_Player == null)
            {
                m_sprite.alpha = 0;
                return;
            }

            m_Player.GetComponent<PlayerObject>().UIIndex = mIndex;

            Configs.CreatureDisplayDesc cardDesc = m_Player.GetComponent<ActorBase>().actorCreatureDisplayDesc;
            playerIcon.SetSpriteName(cardDesc.headIcon);

            float percent = m_Player.GetComponent<PlayerHeath>().GetHpPecent();

            bloodSlider.fillAmount = percent;

			BaseAttr battr = m_Player.GetComponent<ActorBase>().CardAttr;
			// DisplayLevel is shown when it is positive; otherwise the raw Level is shown. The
			// frame sprite name is built from the star level, so StarLevelView 3 gives "cir3".
			if (battr.DisplayLevel>0){
				m_LabelLevel.text = battr.DisplayLevel.ToString();
			}else{
				m_LabelLevel.text = battr.Level.ToString();
			}
            frameIcon.spriteName = "cir" + battr.StarLevelView;
        }
    }

    private float m_ReviveStartTime;
    private float m_ReviveTime = 0;

    public void OnEventPlayerDeath()
    {
        GameObject player = (GameObject)EventToUI.GetArg(UIEventArg.Arg2);
        if (player == m_Player)
        {
            if (bloodSlider != null)
            {
                bloodSlider.fillAmount = 0;
            }

            m_SpriteReviveFill.fillAmount = 1;
            // Both values take the same revive duration, so the fill ratio in Update starts at
            // exactly 1 and falls toward 0.
            m_ReviveTime = (float)EventToUI.GetArg(UIEventArg.Arg1);
            m_ReviveStartTime = (float)EventToUI.GetArg(UIEventArg.Arg1);

            if (m_DeathFlagObj != null)
            {
                m_DeathFlagObj.SetActive(true);
            }

        }
    }

	public void OnEventBloodChange(){
		// Every frame registers this same handler, so it checks the current event name first and
		// then whether the target player is its own.
		if(EventToUI.sEvent.CompareTo("EU_SETPLAYERBLOODVALUE") == 0)
		{
			GameObject player = (GameObject)EventToUI.GetArg(UIEventArg.Arg2);
            if (player == m_Player)
            {
                float fArg1 = 1;
                object objArg1 = EventToUI.GetArg(UIEventArg.Arg1);
                // If Arg1 is not a boxed float, the cast fails, the error is logged and fArg1
                // stays 1, so the bar shows full.
                try
                {
                    fArg1 = (float)objArg1;
                }
                catch (Exception e)
                {
                    LogMgr.UnityLog(e.ToString());
                }

                // Clamping to 0..1 keeps fillAmount in range; a value clamped to 0 also turns on
                // the death flag below.
                if (fArg1 < 0)
                {
                    fArg1 = 0;
                }
                if (fArg1 > 1)
                {
                	fArg1 = 1;
                }

                if (bloodSlider != null)
                {
                    bloodSlider.fillAmount = fArg1;
                }

                if (m_DeathFlagObj != null)
                {
                    m_DeathFlagObj.SetActive(fArg1 == 0);
                }
			}

		}
	}
    public void OnEventBloodChange2()
    {
        if (EventToUI.sEvent.CompareTo("EU_SETPLAYERBLOODVALUE2") == 0)
        {
            GameObject player = (GameObject)EventToUI.GetArg(UIEventArg.Arg2);
            if (player == m_Player)
            {
                float fArg1 = (float)EventToUI.GetArg(UIEventArg.Arg1);

                if (fArg1 < 0)
                {
                    fArg1 = 0;
                }
                if (fArg1 > 1)
                {
                    fArg1 = 1;
                }

                if (bloodSlider2 != null)
                {
                    // 受到的伤害小于当前血量则不显示了sliderObj2
                    if (fArg1 <= bloodSlider.fillAmount)
                    {
                        bloodSlider2.fillAmount = 0;
                        sliderObj2.SetActive(false);
                    }
                    else
                    {
                        bloodSlider2.fillAmount = fArg1;
                        sliderObj2.SetActive(true);
                    }
                }

            }

        }
    }


    void Update()
    {
        // Countdown example for a 5-second revive: with 4.7 seconds left the fill is 4.7/5 = 0.94
        // and the label shows "5". The fill uses the value before this frame's subtraction. The +1
        // keeps the label at "1" during the last partial second instead of showing "0".
        if (m_ReviveTime > 0)
        {
            // 恢复时间已经出现
            m_SpriteReviveFill.fillAmount = m_ReviveTime / m_ReviveStartTime;
            m_ReviveTime -= Time.deltaTime;
            m_LabelReviveTime.gameObject.SetActive(true);
            m_LabelReviveTime.text = ((int)m_ReviveTime + 1).ToString();

            // Clears the display on the frame the timer crosses zero, because the else branch only
            // runs from the next frame on.
            if (m_ReviveTime <= 0)
            {
                m_SpriteReviveFill.fillAmount = 0;
                m_LabelReviveTime.gameObject.SetActive(false);
            }
        }
        else
        {
            m_SpriteReviveFill.fillAmount = 0;
            m_LabelReviveTime.gameObject.SetActive(false);
        }
    }
}
