/*
 * Extension helpers for NGUI-based UI: hiding a transform by pushing it along local z, parenting a
 * transform with a reset local pose, and scrolling a clipped panel back to its origin.
 */
using UnityEngine;

namespace Extension
{
    public static class UIExtension
    {
        public static void SetActiveEx(this Transform tranform, bool state)
        {
            // Only z changes and x and y are kept, so true puts the object at z 0 and false at z
            // -10000 without deactivating it.
            Vector3 pos = tranform.localPosition;
            pos.z = state == true ? 0 : -10000;
            tranform.localPosition = pos;
        }

        public static void SetItemEx(this Transform transform, Transform parent)
        {
            transform.parent = parent;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        public static void ResetPanel(this UIPanel panel,UIScrollView.Movement movement = UIScrollView.Movement.Vertical)
        {
            if (movement==UIScrollView.Movement.Vertical)
            {
                panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 0, 0);
            }
            else if (movement == UIScrollView.Movement.Horizontal)
            {
                panel.transform.localPosition = new Vector3(0, panel.transform.localPosition.y, 0);
            }
            // The clip offset is zeroed for any movement value, even one that neither branch above
            // handles.
            panel.clipOffset = Vector2.zero;
        }
    }
}
