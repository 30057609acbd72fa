using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The story's camera shots: the fight camera (CameraFollow on the main camera) glides to a
    /// creature on the map and back to the main player, which ends the shot (GE_TASK_Camera_end),
    /// and turns to a boss as it comes on.
    /// </summary>
    public class CameraMgr
    {
        public float moveTime = 1f;

        private static CameraFollow Follow
        {
            get
            {
                Camera camera = CoreEntry.GetMainCamera();
                return camera != null ? camera.GetComponent<CameraFollow>() : null;
            }
        }

        /// <summary>To the first creature resID on the map; nothing when there is none.</summary>
        public void moveToTarget(int resID)
        {
            GameObject target = CoreEntry.gGameMgr != null ? CoreEntry.gGameMgr.GetActorObjectByResID(resID) : null;
            if (Follow != null && target != null)
            {
                Follow.moveToTarget(target.transform, moveTime);
            }
        }

        public void moveToPlayer()
        {
            GameObject player = CoreEntry.gTeamMgr != null ? CoreEntry.gTeamMgr.MainPlayer : null;
            if (Follow != null && player != null)
            {
                Follow.moveToTarget(player.transform, moveTime);
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_Camera_end, null);
        }

        /// <summary>A boss (resID not 0) coming on turns the camera to it.</summary>
        public void OnBossEnter(int resID)
        {
            if (resID != 0)
            {
                CameraBossProcedure.ChangeToCameraCircleProcedure();
            }
        }
    }
}
