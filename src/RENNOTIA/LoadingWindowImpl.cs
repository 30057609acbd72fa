using System.Collections;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Scene changes into fights and other maps. LoadScene switches the scene; the new scene's
    /// LoadingWindowRoot then shows the loading window (this component, on
    /// PanelFightUI/PanelLoadingWindow) above all other UI, which is hidden. Once the scene's objects
    /// have started, the window marks the load done, sends GE_AFTER_LOADSCENE (the actors are placed), waits for an online mode's other side,
    /// brings the hidden UI back, hides itself, then sends GE_EVENT_AFTER_ALL_LOADED_OF_SCENE and GE_FuBen_loading_end.
    /// </summary>
    public class LoadingWindowImpl : MonoBehaviour
    {
        private static bool sIsLoaded = true;

        /// <summary>
        /// False from LoadScene until the loading window of the new scene has finished.
        /// </summary>
        public static bool getIsLoaded()
        {
            return sIsLoaded;
        }

        public static void LoadScene(string sceneName)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                LogMgr.UnityError("LoadingWindowImpl.LoadScene: no scene name");
                return;
            }
            sIsLoaded = false;
            // The screens of the scene being left go with it, as on every scene change.
            MainPanelMgr.Instance.Release();
            CoreEntry.gResLoader.LoadLevel(sceneName, 8f);
        }

        void OnEnable()
        {
            StartCoroutine(FinishLoading());
        }

        IEnumerator FinishLoading()
        {
            // One frame lets the new scene's objects run Awake and Start first.
            yield return null;
            sIsLoaded = true;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_AFTER_LOADSCENE, null);
            // An online mode holds the loading until its other side has loaded too (or it gives up waiting).
            OnlineGameMgr online = CoreEntry.GetCurrentOnlineGameMgr();
            if (online != null)
            {
                online.StartWaitingRemotePlayer();
                while (online.NeedWaitingRemotePlayer())
                {
                    yield return null;
                }
            }
            // The hidden UI comes back over the placed actors (the fight screen's kill tally counts those it finds).
            FrameManager.FM.ResumeAllHideUI();
            gameObject.SetActive(false);
            // The scene's actors are up (its GE_AFTER_LOADSCENE handlers placed them): the bosses take the server's blood.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_EVENT_AFTER_ALL_LOADED_OF_SCENE, null);
            // The loading is over: the modes' intros (ChallengeStart, LeagueStart, the countdown) start on it.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_loading_end, null);
        }
    }
}
