/*
 * Shows the arena (sky ladder) challenge result screen when the result message arrives, and
 * animates it. The static handler, once registered, opens the result frame, hides every other
 * frame and fills it from the message: on a win it shows fame, the card flip rewards and ranks,
 * then starts the rank animation through Go; on a loss it shows the fail panel and lets the player
 * leave. OnEnable resets the panels and the leave flag each time the frame opens. The setup
 * therefore has to run after the object is active, or the reset would undo it.
 */
using RENNOTIA;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChallengeResult : MonoBehaviour
{
    public UILabel m_LabelFame;
    public FanPai m_FanPai;
    public UISprite m_SpriteMainBG;
    public GameObject m_PanelFail;
    public GameObject m_PanelWin;
    public UIButton m_ButtonReturn;
    public GameObject m_GetAwardTips;
    public ChallengeResultItem m_ChallengeResultWiner;
    public ChallengeResultItem m_ChallengeResultLoser;
    public BreakTopPanel m_BreakTopPanel;

    /// <summary>
    /// Reset to false in OnEnable. In this class only the loss path sets it to true, so after a win
    /// a background click does nothing and the player leaves through the return button.
    /// </summary>
    [HideInInspector]
    public bool m_AllowLeaveScene = false;

    void OnBtnReturnClick()
    {
        // Hides the panel before quitting the game, so it is no longer shown once the quit starts.
        gameObject.SetActive(false);
        GameMgr.QuitGame();
    }

    /// <summary>
    /// 允许离开当前场景
    /// </summary>
    public void OnBGClick()
    {
        if (!m_AllowLeaveScene)
        {
            return;
        }
        OnBtnReturnClick();
    }

    /// <summary>
    /// 注册消息
    /// </summary>
    public static void StaticEventRegister()
    {
        // StaticEventRegister and StaticEventUnRegister add and remove the same handler, so they
        // are meant to be called as a pair.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_RESULT, onChallengeOver);
    }

    /// <summary>
    /// 注销消息
    /// </summary>
    public static void StaticEventUnRegister()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SKYLADDER_RESULT, onChallengeOver);
    }

    /// <summary>
    /// 挑战结果
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    public static void onChallengeOver(GameEvent ge, EventParameter parameter)
    {
        // The cast uses as, so a message of another type gives null here.
        MsgData_sSkyLadderResult data = parameter.msgParameter as MsgData_sSkyLadderResult;
        FrameManager.FM.LoadUIWithName("ArenaPanel/ChallengeResult", FRAMESTRATA_T.FS_MAX_STRATA, true, false);
        FrameManager.FM.ShowUIByName("ArenaPanel/ChallengeResult");
        // Every other frame is hidden, so only the result screen stays visible.
        FrameManager.FM.HideAllUIExceptFrame("ArenaPanel/ChallengeResult");
        GameObject goChallengeResult = null;
        if (FrameManager.FM.QueryFrameWithName("ArenaPanel/ChallengeResult", out goChallengeResult))
        {
            ChallengeResult result = goChallengeResult.GetComponent<ChallengeResult>();
            // A value of exactly 1 counts as a win; any other value takes the loss branch.
            if(data.iswin == 1)
            {
                if (data.getitem.itemid == 2)
                    DataAnalyser.instance.Coin_Get("比武场突破排名", DataEvent.DE_YUANBAO, data.getitem.itemcnt, 0, MainRole.Instance.yuanbao);

                result.m_PanelWin.SetActive(true);
                result.m_GetAwardTips.SetActive(false);
                result.m_PanelFail.SetActive(false);
                // On a win the return button stays hidden until FanPaiFinish runs after the card
                // flip.
                result.m_ButtonReturn.gameObject.SetActive(false);
                result.m_LabelFame.text = data.fame.ToString();
                result.m_FanPai.InitAndShow(data.getitem, data.notgetitem);
                // Go starts a coroutine that waits 0.5 seconds before its first step. The names
                // and ranks set below are therefore in place before anything fades in.
                result.Go();
                result.m_ChallengeResultWiner.m_LabelName.text = MainRole.Instance.name;
                result.m_ChallengeResultLoser.m_LabelName.text = CoreEntry.gChallengeTeamMgr.m_ChallengeActorName;
                // The smaller rank number goes on the winner label, using the same test Go uses to
                // pick its animation. For example, player rank 3 against challenger rank 8 shows 3
                // for the winner and 8 for the loser.
                if (ArenaMgr.Instance.m_PlayerRank < ArenaMgr.Instance.m_ChallengerRank)
                {
                    result.m_ChallengeResultWiner.m_LabelRank.text = ArenaMgr.Instance.m_PlayerRank.ToString();
                    result.m_ChallengeResultLoser.m_LabelRank.text = ArenaMgr.Instance.m_ChallengerRank.ToString();
                }
                else
                {
                    result.m_ChallengeResultWiner.m_LabelRank.text = ArenaMgr.Instance.m_ChallengerRank.ToString();
                    result.m_ChallengeResultLoser.m_LabelRank.text = ArenaMgr.Instance.m_PlayerRank.ToString();
                }
                if (data.breakaward > 0)
                {
                    result.m_BreakTopPanel.gameObject.SetActive(true);
                    result.m_BreakTopPanel.m_LabelAwardYuanBao.text = data.breakaward.ToString();
                    result.m_BreakTopPanel.m_LabelTopRank.text = MainRole.Instance.skyladderTopRank.ToString();
                    result.m_BreakTopPanel.m_LabelRank.text = data.newindex.ToString();
                    // The climb is the previous top rank minus the new rank. For example, a top
                    // rank of 50 and a new rank of 30 shows 20.
                    result.m_BreakTopPanel.m_LabelUp.text = (MainRole.Instance.skyladderTopRank - data.newindex).ToString();
                }
            }
            else
            {
                result.m_ButtonReturn.gameObject.SetActive(true);
                result.m_PanelFail.SetActive(true);
                result.m_PanelWin.SetActive(false);
                result.m_AllowLeaveScene = true;
            }

            var paras_ = new Dictionary<string, string>();
            paras_["actorId"] = MainRole.Instance.actorid.ToString();
            paras_["actorName"] = MainRole.Instance.name;
            paras_["mapId"] = CoreEntry.gCurrentMapDesc.iD.ToString();
            paras_["mapName"] = CoreEntry.gCurrentMapDesc.name;
            // The analytics event is sent on both outcomes, with the state marking success or
            // failure.
            paras_["state"] = data.iswin == 1 ? "成功" : "失败";
            DataAnalyser.instance.OnEvent("比武场", paras_);
        }
    }

    void OnEnable()
    {
        m_AllowLeaveScene = false;
        m_PanelFail.SetActive(false);
        m_PanelWin.SetActive(false);
        // The finish callback is set again on each enable, so the return button reappears once the
        // cards finish.
        m_FanPai.m_FinishCallback = FanPaiFinish;
        if (CardMgr.Instance.GetSex() == 1)
        {
            m_ChallengeResultWiner.m_SpriteIcon.spriteName = "ZY_tx1";
        }
        else
        {
            m_ChallengeResultWiner.m_SpriteIcon.spriteName = "ZY_tx2";
        }
        // The winner starts on the lower row (y -74) and the loser on the upper row (y 50). Both
        // start at zero alpha, so they stay invisible until a tween fades them in.
        m_ChallengeResultWiner.gameObject.transform.localPosition = new Vector3(0, -74, 1);
        m_ChallengeResultLoser.gameObject.transform.localPosition = new Vector3(0, 50, 1);
        m_ChallengeResultWiner.GetComponent<UIWidget>().color = new Color(1, 1, 1, 0);
        m_ChallengeResultLoser.GetComponent<UIWidget>().color = new Color(1, 1, 1, 0);
        m_ChallengeResultWiner.gameObject.SetActive(true);
        m_ChallengeResultLoser.gameObject.SetActive(true);
        m_FanPai.gameObject.SetActive(true);
        // Places the card group off to the right. For example, a background 1000 wide puts it at x
        // 600.
        m_FanPai.gameObject.transform.localPosition = new Vector3(m_SpriteMainBG.width / 2 + 100, -152, 1);
    }

    public void Go()
    {
        // A smaller player rank number picks the shorter animation. Otherwise the two entries swap
        // places.
        if (ArenaMgr.Instance.m_PlayerRank < ArenaMgr.Instance.m_ChallengerRank)
        {
            StartCoroutine(TweenStartDrawGame());
        }
        else
        {
            StartCoroutine(TweenStart());
        }
    }

    /// <summary>
    /// 来自挑战排行位置战斗前的结果
    /// </summary>
    /// <returns></returns>
    private IEnumerator TweenStartDrawGame()
    {
        yield return new WaitForSeconds(0.5f);
        //排名前移 胜利者之排名
        m_ChallengeResultWiner.gameObject.transform.localPosition = m_ChallengeResultLoser.gameObject.transform.localPosition;
        m_ChallengeResultLoser.gameObject.SetActive(false);
        TweenAlpha.Begin(m_ChallengeResultWiner.gameObject, 1.5f, 1.0f);

        yield return new WaitForSeconds(1.5f);
        //翻牌
        m_FanPai.m_TweenPosition.from = m_FanPai.gameObject.transform.localPosition;
        // Slides the cards from their off-screen start into view at x -249.
        m_FanPai.m_TweenPosition.to = new Vector3(-249, -152, 1);
        m_FanPai.m_TweenPosition.ResetToBeginning();
        m_FanPai.m_TweenPosition.PlayForward();
        m_GetAwardTips.SetActive(true);
    }

    private void FanPaiFinish(object obj)
    {
        // Runs when the card flip reports it has finished, and lets the player return.
        m_ButtonReturn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 来自正常排名挑战结果
    /// </summary>
    /// <returns></returns>
    private IEnumerator TweenStart()
    {
        yield return new WaitForSeconds(0.5f);
        //淡入
        TweenAlpha.Begin(m_ChallengeResultWiner.gameObject, 1.5f, 1.0f);
        TweenAlpha.Begin(m_ChallengeResultLoser.gameObject, 1.5f, 1.0f);

        yield return new WaitForSeconds(1.5f);
        //交换位置
        m_ChallengeResultWiner.m_TweenPosition.from = m_ChallengeResultWiner.gameObject.transform.localPosition;
        m_ChallengeResultWiner.m_TweenPosition.to = m_ChallengeResultLoser.gameObject.transform.localPosition;
        m_ChallengeResultLoser.m_TweenPosition.from = m_ChallengeResultLoser.gameObject.transform.localPosition;
        m_ChallengeResultLoser.m_TweenPosition.to = m_ChallengeResultWiner.gameObject.transform.localPosition;
        m_ChallengeResultWiner.m_TweenPosition.ResetToBeginning();
        m_ChallengeResultLoser.m_TweenPosition.ResetToBeginning();
        m_ChallengeResultWiner.m_TweenPosition.PlayForward();
        m_ChallengeResultLoser.m_TweenPosition.PlayForward();

        yield return new WaitForSeconds(1.5f);
        //排名后移
        m_ChallengeResultLoser.m_TweenPosition.from = m_ChallengeResultLoser.gameObject.transform.localPosition;
        // The loser slides right until its centre is half its own width past the background's
        // right half. For example, a background 1000 wide and a sprite 200 wide give x 600.
        int toX = m_SpriteMainBG.width / 2 + m_ChallengeResultLoser.GetComponent<UISprite>().width / 2;
        m_ChallengeResultLoser.m_TweenPosition.to = new Vector3(toX, -74, 1);
        m_ChallengeResultLoser.m_TweenPosition.ResetToBeginning();
        m_ChallengeResultLoser.m_TweenPosition.PlayForward();

        yield return new WaitForSeconds(0.3f);
        //翻牌
        m_FanPai.m_TweenPosition.from = m_FanPai.gameObject.transform.localPosition;
        // The target works out to -152, the same spot the other animation uses.
        m_FanPai.m_TweenPosition.to = new Vector3(-249, -132 - 20, 1);
        m_FanPai.m_TweenPosition.ResetToBeginning();
        m_FanPai.m_TweenPosition.PlayForward();
        m_GetAwardTips.SetActive(true);
    }
}
