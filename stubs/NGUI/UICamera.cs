// Stand-in for NGUI: UICamera, the event system; Notify delivers a touch's messages to an object the way NGUI does, nothing is ray-cast.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>One touch (or the mouse): where it is and which objects it has pressed and dragged.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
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
        currentTouch.current = go;
        hoveredObject = go;
        if (funcName == "OnPress")
        {
            bool pressed = obj is bool && (bool)obj;
            currentTouch.pressed = pressed ? go : null;
            if (pressed) currentTouch.dragged = go;
        }
        if (currentCamera == null && list.Count > 0) currentCamera = list[0].cachedCamera;
        lastHit = new RaycastHit();
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
