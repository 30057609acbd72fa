using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// What an actor does when it dies: it plays its death action and, where the game mode
    /// wants it, its body leaves the map after the mode's time.
    /// </summary>
    public class DeathState : MonoBehaviour
    {
        public string DieAction = "die";

        public void OnEnter(ActorBase actorBase)
        {
            actorBase.PlayAction(DieAction, true);
            GameMgr mgr = CoreEntry.GetCurrentGameMgr();
            if (!SkillTargetSelector.IsPlayer(actorBase) && (mgr == null || mgr.NeedDestroyModleWhenInDeathState(actorBase)))
            {
                actorBase.SetToRecycleDelay();
            }
        }
    }
}
