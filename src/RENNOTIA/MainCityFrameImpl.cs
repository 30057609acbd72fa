/*
 * Wires the main city buttons. The ZhanYiBtn button shows SceneFrame and hides RoleFrame, while
 * the role button toggles RoleFrame. Buttons not found in the hierarchy get no handler.
 */
namespace RENNOTIA
{
    using UnityEngine;

    public class MainCityFrameImpl : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            Transform transZhanYiBtn = gameObject.transform.Find("ZhanYiBtn");
            if (transZhanYiBtn) {
                UIEventListener.Get(transZhanYiBtn.gameObject).onClick = ZhanYiBtnClick;
            }
            
            Transform transRoleBtn = gameObject.transform.Find("RoleBtn");
            if (transRoleBtn) {
                UIEventListener.Get(transRoleBtn.gameObject).onClick = RoleBtnClick;
            }
        }
        
        private void ZhanYiBtnClick(GameObject btnObj) {
            FrameManager.FM.ShowUIByName("SceneFrame");
            FrameManager.FM.HideUIByName("RoleFrame");
        }
        
        private void RoleBtnClick(GameObject btnObj) {
            GameObject roleFrame = null;
            // If the frame manager cannot find RoleFrame, nothing happens; otherwise the frame's
            // own active flag is flipped.
            if (FrameManager.FM.QueryFrameWithName("RoleFrame", out roleFrame)) {
                if (roleFrame.activeSelf) {
                    roleFrame.SetActive(false);
                } else {
                    roleFrame.SetActive(true);
                }
            }

        }
    }
}
