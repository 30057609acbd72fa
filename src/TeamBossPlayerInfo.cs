/*
 * Drives one player card on the matching screen. Awake finds up to three hero item slots and the
 * labels, and the setters write name, level and power. InfoState relabels the card's button; a
 * click in the Local_Player state opens the team adjust dialog, and closing that dialog through
 * either button calls UpdateLocalPlayer so the owner can refresh the card.
 */
using RENNOTIA;
using System.Collections.Generic;
using UnityEngine;

public class TeamBossPlayerInfo : NGUI_Base
{
	/// <summary>
	/// Awake fills this list in child order 0, 1, 2 and skips any child it does not find, so when a
	/// child is absent an index no longer matches the suffix of a child's name.
	/// </summary>
	public List<TeamSetItem_Simple> CommonHeroItem_Simple = new List<TeamSetItem_Simple>();

    private UILabel LevelNumber;
    private UILabel PowerLabel;
    private UILabel PlayerNameLabel;
    private UILabel LvTag;
    private UISprite Power;
	private UILabel Click_Button_Text;
	private UIButton Click_Button;

	public enum TeamBossPlayerInfoState
	{ 
		None,
		Local_Player,
		Remote_Player
	}
	public delegate void OuterDelegate();
	public OuterDelegate UpdateLocalPlayer;

	private TeamBossPlayerInfoState infoState;

	public TeamBossPlayerInfoState InfoState
	{
		get { return infoState; }
		set
		{
			infoState = value;
			// The state is always stored, but the button text changes only when the label was
			// found in Awake.
			if(Click_Button_Text != null)
			{
				string btnStr = string.Empty;
				switch (infoState)
				{
					case TeamBossPlayerInfoState.None:
						{
							btnStr = "邀请好友";
						}
						break;
					case TeamBossPlayerInfoState.Local_Player:
						{
							btnStr = "更换";
						}
						break;
					case TeamBossPlayerInfoState.Remote_Player:
						{
							btnStr = "踢出";
						}
						break;
				}
				Click_Button_Text.text = btnStr;
			}
		}
	}


    void Awake()
    {
        TeamSetItem_Simple teamSetItem_Simple;

        teamSetItem_Simple = FindComponent<TeamSetItem_Simple>("CommonHeroItem_Simple_0");
        if (teamSetItem_Simple != null)
        {
            CommonHeroItem_Simple.Add(teamSetItem_Simple);
        }

        teamSetItem_Simple = FindComponent<TeamSetItem_Simple>("CommonHeroItem_Simple_1");
        if (teamSetItem_Simple != null)
        {
            CommonHeroItem_Simple.Add(teamSetItem_Simple);
        }

        teamSetItem_Simple = FindComponent<TeamSetItem_Simple>("CommonHeroItem_Simple_2");
        if (teamSetItem_Simple != null)
        {
            CommonHeroItem_Simple.Add(teamSetItem_Simple);
        }

        LevelNumber = FindComponent<UILabel>("LevelNumber");
        
		PowerLabel = FindComponent<UILabel>("PowerLabel");
        PlayerNameLabel = FindComponent<UILabel>("PlayerNameLabel");
        LvTag = FindComponent<UILabel>("LvTag");
		Power = FindComponent<UISprite>("power");
		Click_Button_Text = FindComponentDeepSearch<UILabel>("Click_Button_Text");
		Click_Button = FindComponent<UIButton>("Click_Button");
		if (Click_Button != null)
		{
			UIEventListener.Get(Click_Button.gameObject).onClick = new UIEventListener.VoidDelegate(OnButtonClick);
		}
    }

	private void OnButtonClick(GameObject btnObj)
	{
		// Only the Local_Player state acts on a click; None and Remote_Player have no action.
		switch(InfoState)
		{
			case TeamBossPlayerInfoState.None:
				break;
			case TeamBossPlayerInfoState.Local_Player:
				OnAdjustTeam();
				break;
			case TeamBossPlayerInfoState.Remote_Player:
				break;
		}
	}
	private void OnAdjustTeam()
	{
		// Both dialog buttons get the same handler, which replaces any onClick they already had,
		// so either way out of the dialog refreshes the local card.
		CommonTeamAjustUI teamAjustUI = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI") as CommonTeamAjustUI;

		UIEventListener.Get(teamAjustUI.m_ButtonOK.gameObject).onClick = this.OnAdjustPanelClose;
		UIEventListener.Get(teamAjustUI.m_ButtonReturn.gameObject).onClick = this.OnAdjustPanelClose;
	}

	private void OnAdjustPanelClose(GameObject btnObj)
	{
		if(UpdateLocalPlayer != null)
		{
			UpdateLocalPlayer();
		}
	}

	/// <summary>
	/// Disabling hides the hero items, the level number and the power sprite and clears the name,
	/// level and power text. Enabling only reactivates the items, the level number and the power
	/// sprite, and leaves the text to the setters.
	/// </summary>
	public void SetEnable(bool v)
	{
		if(v)
		{
			for (int i = 0; i < CommonHeroItem_Simple.Count; i++)
			{
				CommonHeroItem_Simple[i].gameObject.SetActive(true);
			}
			
            LevelNumber.gameObject.SetActive(true);
            Power.gameObject.SetActive(true);
		}
		else
		{
			for (int i = 0; i < CommonHeroItem_Simple.Count; i++)
			{
				CommonHeroItem_Simple[i].gameObject.SetActive(false);
			}

			LevelNumber.gameObject.SetActive(false);
			SetLabelText(PlayerNameLabel, string.Empty);
			SetLabelText(LevelNumber, string.Empty);
			SetLabelText(PowerLabel, string.Empty);
			Power.gameObject.SetActive(false);
		}
	}

    public void SetPlayerName(string name)
    {
		SetLabelText(PlayerNameLabel, name);
    }

    public void SetPower(int power)
    {
        SetLabelText(PowerLabel, power.ToString());
    }

    public void SetLevel(int level)
    {
		SetLabelText(LevelNumber, level.ToString());
    }
}
