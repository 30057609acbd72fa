/*
 * Shows the next living substitute card in fortress-siege mode: its head icon, level, HP fill and
 * star frame. The panel refreshes when it is enabled on a fortress-siege map and whenever the
 * team-change UI event fires. It registers in Start and unregisters in OnDestroy, so it keeps
 * listening while disabled.
 */
using UnityEngine;
using LogMgr = RENNOTIA.LogMgr;

public class PlayerTibuImpl : MonoBehaviour
{
    public UILabel m_LevelLabel;

    public UISprite m_BloodSlider;

    public RENNOTIA.AtlasCircleMask m_PlayerIcon;

    public UISprite m_FrameIcon;
    // Use this for initialization
    void Start()
    {
        RENNOTIA.EventToUI.RegisterEvent("EU_CONQUERTEAMCHANGE", this.OnEventTeamChange);
    }

    void OnEnable()
    {
        if (RENNOTIA.CoreEntry.gGameMgr.CurMapDesc != null && RENNOTIA.CoreEntry.gGameMgr.CurMapDesc.functionSystem == (byte)Configs.GameConst.MapType.MT_FORTRESSSIEGE)
        {
            OnDoChangeTeam();
        }
        else
        {
            return;
        }
    }

    void OnDestroy()
    {
        RENNOTIA.EventToUI.UnRegisterEvent("EU_CONQUERTEAMCHANGE", this.OnEventTeamChange);
    }

    void OnEventTeamChange()
    {
        if (RENNOTIA.EventToUI.sEvent.CompareTo("EU_CONQUERTEAMCHANGE") == 0)
        {
            OnDoChangeTeam();
        }
    }

    void OnDoChangeTeam()
    {
        // The scan starts at index 3, so the first three card ids are never shown here. For
        // example, with five ids where index 3 has 0 HP and index 4 has 50, index 4 is shown.
        int index = 3;
        while (index < RENNOTIA.ConquerMgr.Instance.CardIdList.Count)
        {
            int cardId = RENNOTIA.ConquerMgr.Instance.CardIdList[index];
            if (RENNOTIA.ConquerMgr.Instance.TeamHPDict.ContainsKey(cardId) && RENNOTIA.ConquerMgr.Instance.TeamHPDict[cardId] > 0)
            {
                break;
            }
            ++index;
        }
        if(index >= RENNOTIA.ConquerMgr.Instance.CardIdList.Count)
        {
            // No living substitute is left, so the panel hides itself.
            this.gameObject.SetActive(false);
            return;
        }

        int teamcardId = RENNOTIA.ConquerMgr.Instance.CardIdList[index];
        RENNOTIA.PlayerAttr _cardInfo = RENNOTIA.CardMgr.Instance.getCard(teamcardId);
        m_PlayerIcon.SetSpriteName(_cardInfo.CreatureDisplayDesc.headIcon);
        m_LevelLabel.text = _cardInfo.Level.ToString();

        // The fill is stored HP over max HP; for example, 300 of 1200 gives 0.25.
        float percentage = RENNOTIA.ConquerMgr.Instance.TeamHPDict[teamcardId] / (float)_cardInfo.MaxHP;
        m_BloodSlider.fillAmount = percentage;

        m_FrameIcon.spriteName = string.Format("cir{0}", _cardInfo.StarLevelView);
    }
}
