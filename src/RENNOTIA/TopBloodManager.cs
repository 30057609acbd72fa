/*
 * Creates, tracks and destroys the head-top blood bars for monsters and players in response to UI
 * events. StaticEventRegister must be called to hook OnStaticEvent to the four init and uninit
 * events, and the handler ignores all of them while in the main city. An init event loads a bar
 * through LoadTopBloodFrame, which records it in a static list, then calls Init on it and binds it
 * to the target's health component. Uninit events go through DestoryTopBloodFrame. DestoryAll
 * destroys everything still tracked and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

//所有头顶血条的组件类,对其他脚本的接口类
namespace RENNOTIA
{
    public class TopBloodManager
    {
        /// <summary>
        /// Holds every bar LoadTopBloodFrame creates, and DestoryAll walks it; Add does not check
        /// for duplicates.
        /// </summary>
        static List<GameObject> mTopBloodFrameList = new List<GameObject>();

        static public void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_MONSTERBLOODINIT", new UIOnEvent(OnStaticEvent));
            EventToUI.RegisterEvent("EU_MONSTERBLOOD_UNINIT", new UIOnEvent(OnStaticEvent));
            EventToUI.RegisterEvent("EU_PLAYER_TOP_BLOOD_UINIT", new UIOnEvent(OnStaticEvent));
            EventToUI.RegisterEvent("EU_PLAYER_TOP_BLOOD_INIT", new UIOnEvent(OnStaticEvent));
        }

        /// <summary>
        /// Starting fill for a monster bar is curHp / maxHp from its MonsterObject, e.g. 30 of 120
        /// gives 0.25; without that component the bar starts full at 1.0.
        /// </summary>
        static float GetMonsterDefaultBlood(GameObject monster)
        {
            MonsterObject monsterObject = monster.GetComponent<MonsterObject>();
            float ratio = 1.0f;

            if (monsterObject != null)
            {
                ratio = ((float)monsterObject.actorBase.curHp) / ((float)monsterObject.actorBase.maxHp);
            }

            return ratio;
        }

        /// <summary>
        /// One handler serves all four events and dispatches on the name in EventToUI.sEvent. Arg1
        /// is the target character in each case, and the player init event also carries an actor
        /// type in Arg2, cast through int.
        /// </summary>
        public static void OnStaticEvent()
        {
            if (MapMgr.Instance.InMainCity)
            {
                return;
            }

            if (EventToUI.sEvent.CompareTo("EU_MONSTERBLOODINIT") == 0)
            {
                GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);//怪物
                GameObject topBloodFrame = LoadTopBloodFrame();
                if (topBloodFrame != null)
                {
                    TopBloodFrameImpl topbloodFrameImpl = topBloodFrame.GetComponent<TopBloodFrameImpl>();
                    if (topbloodFrameImpl != null)
                    {
                        if (target != null)
                        {
                            // Init runs on the widget that holds TopBloodFrameImpl, and the widget
                            // is then handed to the monster's MonsterHeath through
                            // BindTopBloodFrame.
                            topbloodFrameImpl.Init(target, GetMonsterDefaultBlood(target));

                            MonsterHeath monsterHeath = target.GetComponent<MonsterHeath>();
                            monsterHeath.BindTopBloodFrame(topBloodFrame);
                        }
                    }
                }
            }
            else if (EventToUI.sEvent.CompareTo("EU_MONSTERBLOOD_UNINIT") == 0)
            {
                GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);//怪物

                if (target != null)
                {
                    DestoryTopBloodFrame(target);
                }
            }
            else if (EventToUI.sEvent.CompareTo("EU_PLAYER_TOP_BLOOD_INIT") == 0)
            {
                GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);
                ActorType actorType = (ActorType)(int)EventToUI.GetArg(UIEventArg.Arg2);

                GameObject topBloodFrame = LoadTopBloodFrame();
                if (topBloodFrame != null)
                {
                    TopBloodFrameImpl topbloodFrameImpl = topBloodFrame.GetComponent<TopBloodFrameImpl>();
                    if (topbloodFrameImpl != null)
                    {
                        if (target != null)
                        {
                            // A player bar always starts full at 1.0 rather than from current HP.
                            topbloodFrameImpl.Init(target, 1.0f);

                            PlayerHeath playerHeath = target.GetComponent<PlayerHeath>();
                            playerHeath.BindTopBloodFrame(topBloodFrame);
                        }
                    }
                }
            }
            else if (EventToUI.sEvent.CompareTo("EU_PLAYER_TOP_BLOOD_UINIT") == 0)
            {
                GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);

                if (target != null)
                {
                    DestoryTopBloodFrame(target);
                }
            }
        }

        /// <summary>
        /// 加载头顶血条
        /// </summary>
        public static GameObject LoadTopBloodFrame()
        {
            // Gets the scene-layer container frame by name and adds an instance of the widget
            // prefab as its child; the return value is that child widget, not the container.
            GameObject topBloodFrame = FrameManager.FM.LoadUIWithName("fightTopBlood/TopBloodFrame", FRAMESTRATA_T.FS_SCENE, true, true);
            Object widget = CoreEntry.gResLoader.Load("UI/Prefabs/fightTopBlood/TopBloodWidget");
            GameObject topBlood = (GameObject)NGUITools.AddChild(topBloodFrame, (GameObject)widget);
            if (topBlood != null)
            {
                Add(topBlood);
            }
            return topBlood;
        }

        /// <summary>
        /// 销毁头顶血条
        /// </summary>
        public static void DestoryTopBloodFrame(GameObject topBlood)
        {
            // Drops the object from the tracking list first, so DestoryAll will not visit it
            // again, then destroys it through FrameManager.
            Delete(topBlood);
            FrameManager.FM.DestroyUI(topBlood);
        }

        static void Add(GameObject topblood)
        {
            if (topblood != null)
            {
                mTopBloodFrameList.Add(topblood);
            }
        }

        /// <summary>
        /// Removes only the first matching entry; an object that is not in the list is ignored.
        /// </summary>
        static void Delete(GameObject topblood)
        {
            if (mTopBloodFrameList.Contains(topblood))
            {
                mTopBloodFrameList.Remove(topblood);
            }
        }

        /// <summary>
        /// Destroys each tracked bar by index and clears the list only after the loop, so the count
        /// stays fixed while iterating.
        /// </summary>
        public static void DestoryAll()
        {
            for (int i = 0; i < mTopBloodFrameList.Count; i++)
            {
                FrameManager.FM.DestroyUI(mTopBloodFrameList[i]);
            }
            mTopBloodFrameList.Clear();
        }
    }
}
