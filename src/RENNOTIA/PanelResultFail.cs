/*
 * Drives the stage-failure panel. On enable it plays a sound, clears CoreEntry.GameStart until the
 * panel is disabled, hides the comment area and reveals it two seconds later, and greys out the
 * upgrade shortcut buttons whose level requirement the main role has not reached. Clicking one of
 * those buttons either shows a required-level tip or leaves the fight for the matching upgrade
 * panel through gotoPanel. GoToNextUI speeds time up or switches to the second result page, and
 * OnBtnOk clears the stored result and quits the game.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

namespace RENNOTIA
{
    public class PanelResultFail : MonoBehaviour
    {
        private Animation mAnimation;

        private Animator mAnimator;

        public GameObject starParent;

        public GameObject commentParent;

        public GameObject result2Parent;

        public UISprite[] lightStaList = new UISprite[3];

        public GameObject[] missionBGList = new GameObject[3];

        public UILabel[] missionLabelList = new UILabel[3];

        public UILabel lblExp;

        public UILabel lblMoney;

        public UILabel lblPlayerName;

        public UISprite lblExpParent;

        public UISprite lblMoneyParent;

        public UIWidget cardParent;

        public UIWidget itemParent;

        public UIWidget btnOk;

        public UIWidget Sprite_bg;

        public UISprite Sprite_headIcon;

        public UISprite spriteWin;

        public static int resultStarCount = 2;

        private static MsgData_sSynFuBenResult sResultData = null;

        private static MsgData_sActorAndPetLevelChange sLevelChange = null;

        private static List<MsgData_stFuBenAwardItem> mItemList = new List<MsgData_stFuBenAwardItem>();

        public StarEffectCtrl m_starEffectCtrl;

        public GameObject m_roleLevelUpEffect;

        public GameObject[] m_upgrades;

        /// <summary>
        /// Starts true; while it is true, GoToNextUI only doubles the time scale.
        /// </summary>
        private bool isResult2Show = true;

        private static byte s_grade;

        private static Dictionary<byte, MsgData_sPetLevelChange> m_levelChangeMap = new Dictionary<byte, MsgData_sPetLevelChange>();

        private void Awake()
        {
        }

        private void Start()
        {
            // Every upgrade button gets the same handler; the button's m_tagID selects the target
            // panel.
            for (int i = 0; i < m_upgrades.Length; i++)
            {
                UIEventListener.Get(m_upgrades[i]).onClick = onBtnUpgrades;
            }
        }

        private void gotoPanel(string panelName)
        {
            // The card id is reset to the default before the switch. The panel is then hidden, the
            // time scale restored, the exit sent, the fight left and the game resumed, and all
            // frames hidden, in that order.
            CardMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
            MainPanelMgr.gotoPanel(panelName);
            base.gameObject.SetActive(false);
            CoreEntry.gTimeMgr.TimeScale = 1f;
            NetLogicGame.Instance.sendExitFuben();
            CoreEntry.leaveFight();
            CoreEntry.gGameMgr.resumeGame();
            FrameManager.FM.HideAllUI();
        }

        private void onBtnUpgrades(GameObject go)
        {
            UIButton button = go.GetComponent<UIButton>();
            int curCardItemID = CardMgr.Instance.CurCardItemID;
            // A non-positive current card id is replaced with the main player's card ResID before
            // the tag is checked; gotoPanel later overwrites it with the default id.
            if (curCardItemID <= 0)
            {
                int resID = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().CardAttr.ResID;
                CardMgr.Instance.CurCardItemID = resID;
            }
            // Tags 0, 1 and 2 use the same level thresholds as the colouring in OnEnable, so a
            // grey button is one that shows a tip; other tags do nothing. The tip formats the
            // required level, so a threshold of 20 gives "20级开放".
            switch (button.m_tagID)
            {
                case 0:
                    if (MainRole.Instance.level >= UIConfig.LVL_CARD_LevelUp)
                    {
                        gotoPanel("PanelCardUpgrade");
                        break;
                    }
                    Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_CARD_LevelUp), "onBtnUpgrades0");
                    break;
                case 1:
                    if (MainRole.Instance.level >= UIConfig.LVL_Equip_JinJie)
                    {
                        gotoPanel("EquipMainPanel");
                        break;
                    }
                    Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_Equip_JinJie), "onBtnUpgrades1");
                    break;
                case 2:
                    if (MainRole.Instance.level >= UIConfig.LVL_BingShu)
                    {
                        gotoPanel("BSBagPanel");
                        break;
                    }
                    Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_BingShu), "onBtnUpgrades2");
                    break;
            }
        }

        private void OnEnable()
        {
            CoreEntry.gAudioMgr.PlayUISound(300028);
            commentParent.SetActive(value: false);
            // GameStart stays false while the panel is enabled; OnDisable sets it back to true.
            CoreEntry.GameStart = false;
            // The comment area hidden above is shown by this coroutine after 2 s.
            StartCoroutine(startAnimation());
            for (int i = 0; i < m_upgrades.Length; i++)
            {
                UIButton button = m_upgrades[i].GetComponent<UIButton>();
                // Each button needs children named "icon" and "Sprite text". Both are coloured
                // white at or above the tag's level threshold and grey below it.
                UISprite iconSprite = m_upgrades[i].transform.FindChild("icon").GetComponent<UISprite>();
                UISprite textSprite = m_upgrades[i].transform.FindChild("Sprite text").GetComponent<UISprite>();
                switch (button.m_tagID)
                {
                    case 0:
                        if (MainRole.Instance.level >= UIConfig.LVL_CARD_LevelUp)
                        {
                            iconSprite.color = Color.white;
                            textSprite.color = Color.white;
                        }
                        else
                        {
                            iconSprite.color = Color.gray;
                            textSprite.color = Color.gray;
                        }
                        break;
                    case 1:
                        if (MainRole.Instance.level >= UIConfig.LVL_Equip_JinJie)
                        {
                            iconSprite.color = Color.white;
                            textSprite.color = Color.white;
                        }
                        else
                        {
                            iconSprite.color = Color.gray;
                            textSprite.color = Color.gray;
                        }
                        break;
                    case 2:
                        if (MainRole.Instance.level >= UIConfig.LVL_BingShu)
                        {
                            iconSprite.color = Color.white;
                            textSprite.color = Color.white;
                        }
                        else
                        {
                            iconSprite.color = Color.gray;
                            textSprite.color = Color.gray;
                        }
                        break;
                }
            }
        }

        private void OnDisable()
        {
            CoreEntry.GameStart = true;
        }

        private IEnumerator startAnimation()
        {
            yield return new WaitForSeconds(2f);
            commentParent.SetActive(value: true);
            // The time scale is reset to 1 once the comment area is shown.
            CoreEntry.gTimeMgr.TimeScale = 1f;
        }

        public void GoToNextUI()
        {
            LogMgr.UnityLog("         GoToNextUI   " + isResult2Show);
            // While isResult2Show is set, the call only doubles the time scale. Otherwise it
            // resets the scale, marks the second page shown and swaps the star and comment areas
            // for result2Parent, so a later call falls into the first branch.
            if (isResult2Show)
            {
                CoreEntry.gTimeMgr.TimeScale = 2f;
                return;
            }
            CoreEntry.gTimeMgr.TimeScale = 1f;
            isResult2Show = true;
            starParent.SetActive(value: false);
            commentParent.SetActive(value: false);
            result2Parent.SetActive(value: true);
        }

        public void OnBtnOk()
        {
            // Only this class's own static result fields are cleared before the panel hides and
            // the game quits.
            sResultData = null;
            sLevelChange = null;
            LogMgr.UnityLog("         OnBtnOk");
            base.gameObject.SetActive(value: false);
            GameMgr.QuitGame();
        }
    }
}
