// Stand-in for NGUI: UICamera, the event system; Notify delivers a touch's messages to an object the way NGUI does, nothing is ray-cast.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>One touch (or the mouse): where it is on screen and the object it drags.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        /// <summary>The object under the touch as it moves (the Launcher's touch sets it); none: the notified object.</summary>
        public GameObject current;
        public GameObject dragged;
    }

    public delegate void OnScreenResize();

    public static OnScreenResize onScreenResize;
    static List<UICamera> list = new List<UICamera>();
    public static MouseOrTouch currentTouch;
    public static RaycastHit lastHit;
    public static Camera currentCamera;
    public static GameObject hoveredObject;

    Camera mCam;

    Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    void Awake() { list.Add(this); }
    void OnDestroy() { list.Remove(this); }

    /// <summary>
    /// Sends funcName (OnClick, OnPress, OnDrag ...) with obj to every script on the object, as NGUI
    /// does for a touch: UIEventListener's delegates, UIButton's onClick, UIToggle's toggling and the
    /// object's own handlers. An inactive object, or one whose collider is off, gets nothing.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return;

        if (currentTouch == null) currentTouch = new MouseOrTouch();
        // The touch is over its current object, else on the notified object itself.
        GameObject over = currentTouch.current != null ? currentTouch.current : go;
        hoveredObject = over;
        if (funcName == "OnPress" && obj is bool && (bool)obj) currentTouch.dragged = go;
        // The camera of the UI (the first UICamera's), else the main camera.
        currentCamera = list.Count > 0 ? list[0].cachedCamera : Camera.main;
        RaycastHit hit = new RaycastHit();
        hit.point = over.transform.position;
        hit.collider = over.GetComponent<Collider>();
        lastHit = hit;
        if (currentCamera != null) currentTouch.pos = currentCamera.WorldToScreenPoint(hit.point);
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
