/*
 * Creates and destroys floating-text widgets for monsters and the player in response to UI events.
 * StaticEventRegister subscribes OnStaticEvent to four event names. On an init event it loads a
 * widget under the top-blood frame, initialises it with the owner object passed as the first
 * argument, and binds it to the owner's health component. On an uninit event, the widget passed as
 * the first argument is dropped from the static list and destroyed through the frame manager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA {
    public class FlyTextManager {
        /// <summary>
        /// Shared by all owners. Add skips null and Delete removes only entries that are present,
        /// so destroying an untracked widget leaves the list unchanged.
        /// </summary>
        private static List<GameObject> mFlyTextFrameList = new List<GameObject>();

        public static void StaticEventRegister() {
            EventToUI.RegisterEvent("EU_MONSTER_FLYTEXTINIT", OnStaticEvent);
            EventToUI.RegisterEvent("EU_MONSTER_FLYTEXT_UNINIT", OnStaticEvent);
            EventToUI.RegisterEvent("EU_PLAYER_FLYTEXTINIT", OnStaticEvent);
            EventToUI.RegisterEvent("EU_PLAYER_FLYTEXT_UNINIT", OnStaticEvent);
        }

        public static void OnStaticEvent() {
            // One handler serves all four registered names, so it reads the current name from
            // EventToUI.sEvent to choose init or uninit work; any other name does nothing.
            if(EventToUI.sEvent.CompareTo("EU_MONSTER_FLYTEXTINIT") == 0 ||
                EventToUI.sEvent.CompareTo("EU_PLAYER_FLYTEXTINIT") == 0) {
                GameObject flyTextOwner = (GameObject)(EventToUI.GetArg(UIEventArg.Arg1));
                GameObject flyTextFrame = LoadFlyTextFrame();
                if(flyTextFrame != null) {
                    FlyTextFrameImpl flyText = flyTextFrame.GetComponent<FlyTextFrameImpl>();
                    if(flyText != null && flyTextOwner != null) {
                        flyText.Init(flyTextOwner);
                        // The same loaded widget is bound to MonsterHeath or PlayerHeath depending
                        // on which init event fired.
                        if(EventToUI.sEvent.CompareTo("EU_MONSTER_FLYTEXTINIT") == 0) {
                            MonsterHeath monsterHeath = flyTextOwner.GetComponent<MonsterHeath>();
                            monsterHeath.BindFlyTextFrame(flyTextFrame);
                        }else if(EventToUI.sEvent.CompareTo("EU_PLAYER_FLYTEXTINIT") == 0) {
                            PlayerHeath playerHeath = flyTextOwner.GetComponent<PlayerHeath>();
                            playerHeath.BindFlyTextFrame(flyTextFrame);
                        }
                    }
                }
            }else if(EventToUI.sEvent.CompareTo("EU_MONSTER_FLYTEXT_UNINIT") == 0 ||
                EventToUI.sEvent.CompareTo("EU_PLAYER_FLYTEXT_UNINIT") == 0) {
                GameObject flyText = (GameObject)(EventToUI.GetArg(UIEventArg.Arg1));
                DestoryFlyTextFrame(flyText);
            }
        }

        public static GameObject LoadFlyTextFrame() {
            // LoadUIWithName runs for every widget, and each new widget becomes a child of the
            // frame it returns.
            GameObject cityFrame = FrameManager.FM.LoadUIWithName("fightTopBlood/TopBloodFrame", FRAMESTRATA_T.FS_SCENE, true, true);
            GameObject flyTextWidget = (GameObject)(CoreEntry.gResLoader.Load("UI/Prefabs/fightFlyText/FlyTextWidget", 0f, string.Empty, true));
            GameObject curFlyText = NGUITools.AddChild(cityFrame, flyTextWidget);
            if(curFlyText != null) {
                Add(curFlyText);
            }
            //初始化的时候一定要设置为true,因为控制权直接提出来了，不再受ui控制权的控制
            curFlyText.SetActive(true);
            return curFlyText;
        }

        public static void DestoryFlyTextFrame(GameObject flyText) {
            Delete(flyText);
            FrameManager.FM.DestroyUI(flyText);
        }

        private static void Add(GameObject flyText) {
            if(flyText != null) {
                mFlyTextFrameList.Add(flyText);
            }
        }

        private static void Delete(GameObject flyText) {
            if(mFlyTextFrameList.Contains(flyText)) {
                mFlyTextFrameList.Remove(flyText);
            }
        }
    }
}
