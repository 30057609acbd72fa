/*
 * Virtual joystick on the left half of the screen that turns touches into camera-relative
 * movement. After bInit is set by OnLoadingEnd or InitByCall, Update polls touches each frame. It
 * calls DoBeginTouch, DoTouchProccessing or DoEndTouch depending on whether a tracked finger is
 * down. Positions stay in screen pixels in stickCentrePos and thumbPos and are copied to the
 * background and thumb sprites each frame. Movement reaches the game only through the callbacks
 * set with SetCallbackMoveFun and SetCallbackStopFun.
 */
using System;
namespace RENNOTIA
{
using UnityEngine;

public class JoystickImpl : MonoBehaviour
{
    public delegate bool JoystickMove ( Vector3 dir );
    public delegate void JoystickStop ( );

    /// <summary>
    /// Caps thumb travel at Time.deltaTime times this many pixels per frame; at 60 fps the default
    /// allows 20 pixels.
    /// </summary>
    public float thumbMoveMaxSpeed = 1200f;                          // Joystick thumb move max speed
    /// <summary>
    /// Multiplier applied to touchSize, thumbSize and thumbMaxOffSize in ResetPosition.
    /// </summary>
    float scale = 1.1f;          
    int uiLayerMask;
    UISprite backgroundSprite;
    UISprite thumbSprite;
    Camera uiCamera;

    int screenWidth;
    int screenHeight;

    Vector2 initPos;		        // Joystick init position
    float touchSize;                // Joystick touch area 
    float thumbMaxOffSize;          // Joystick thumb move max range
    float thumbSize;		        // Joystick thumb sprite size

    bool bTouching = false;		    // Whether Joystick been touching
    Vector2 stickCentrePos;		    // Joystick centre point position oh screen
    Vector2 lastThumbPos;		    // last touch position
    Vector2 thumbPos;		        // current touch pos
    /// <summary>
    /// -1 means no finger is tracked.
    /// </summary>
    int iFingerID;				    // current touch index
    /// <summary>
    /// Camera forward flattened onto the ground plane and normalised; thumb input is mapped
    /// relative to it.
    /// </summary>
    private Vector3 dirCam = new Vector3();

    JoystickMove m_callbackMove;	// move callback 
    JoystickStop m_callbackStop;    // stop callback

    public void SetCallbackMoveFun(JoystickMove func) {
        m_callbackMove = func;
    }

    public void SetCallbackStopFun(JoystickStop func) {
        m_callbackStop = func;
    }
   
   public GameObject m_alphaObj;
   
   /// <summary>
   /// Update returns at once until OnLoadingEnd or InitByCall sets this.
   /// </summary>
   bool bInit = false;

    // Show joystick
    public void Show() {
        gameObject.transform.FindChild("background").gameObject.SetActive(true);
        gameObject.transform.FindChild("thumb").gameObject.SetActive(true);
        // m_alphaObj is visible exactly while the stick sprites are hidden.
        m_alphaObj.SetActive(false);
    }


    // Hide joystick
    public void Hide() {
        gameObject.transform.FindChild("background").gameObject.SetActive(false);
        gameObject.transform.FindChild("thumb").gameObject.SetActive(false);
        m_alphaObj.SetActive(true);
    }

    // Joystick is shown?
    public bool IsShown() {
        return gameObject.transform.FindChild("background").gameObject.activeInHierarchy;
    }

    // Reset joystick postiion
    private void ResetPosition () {
        FrameManager.FM.QueryUIScreenSize(ref screenWidth, ref screenHeight);
        // Both coordinates use the height. Example: a height of 720 gives a rest centre of
        // (180,180), touchSize and thumbMaxOffSize of 80 times 1.1 = 88, and thumbSize of 36 times
        // 1.1 = 39.6.
        initPos.x = screenHeight / 4;
        initPos.y = screenHeight / 4;
        stickCentrePos = initPos;
        thumbPos = stickCentrePos;
        lastThumbPos = thumbPos;

        touchSize = (screenHeight / 9) * scale;
        thumbSize = (screenHeight / 20) * scale;
        thumbMaxOffSize = (screenHeight / 9) * scale;
    }

    void Start () {
        uiLayerMask = 1 << LayerMask.NameToLayer("UI");   // Find Unity UI Layer Mask
        // Sizes and sprites are fetched about 1.1 s later in DelayInit, while Hide runs now, so
        // the stick starts hidden.
        Invoke("DelayInit", 1.1f);
        Hide();
    }

    void OnEnable() {
        // Added in OnEnable and removed in OnDisable, so the loading-end listener exists only
        // while the component is enabled.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, OnLoadingEnd);
    }

    void OnDisable() {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_FuBen_loading_end, OnLoadingEnd);
    }


    private void OnLoadingEnd(GameEvent ge, EventParameter parameter)
    {
        dirCam = Camera.main.transform.forward;
        dirCam.y = 0;
        dirCam.Normalize();

        bTouching = false;
        uiCamera = FrameManager.FM.uiCamera;

        bInit = true;
    }

    public void InitByCall()
    {
        // Falls back to the last main camera object when Camera.main is null; if both are missing,
        // the previous dirCam is kept.
        if (Camera.main != null)
        {
            dirCam = Camera.main.transform.forward;
        }
        else if (CoreEntry.LastMainCameraObject != null)
        {
            dirCam = CoreEntry.LastMainCameraObject.transform.forward;
        }
        dirCam.y = 0;
        dirCam.Normalize();
        
        bTouching = false;
        uiCamera = FrameManager.FM.uiCamera;

        bInit = true;
    }

    private void DelayInit()
    {
        ResetPosition();
        iFingerID = -1;

        Transform backgroundT = gameObject.transform.FindChild("background");
        if (backgroundT != null) {
            backgroundSprite = backgroundT.GetComponent<UISprite>();
        }
        Transform thumbT = gameObject.transform.FindChild("thumb");
        if (thumbT != null) {
            thumbSprite = thumbT.GetComponent<UISprite>();
        }
    }

    // Given screen position, judge whether this position is in Unity UI Control
    bool IsPositionOverUI ( Vector2 pos ) {
        Ray ray = uiCamera.ScreenPointToRay(pos);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 1000, uiLayerMask)) {
            return true;
        }
        return false;
    }

    // Judge whether mouse is on Unity UI
    bool IsMouseOverUI () {
        Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 1000, uiLayerMask)) {
            return true;
        }
        return false;
    }

    // Get whether any touch is suit for this stick
    bool GetTouchState ( ref Vector2 touchPos ) {
        // Before tracking, the first Began touch in the left half that hits no UI-layer collider
        // is captured. While tracking, only the same fingerId counts, and Ended or Canceled
        // releases it.
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; ++i ) {
            Touch t = Input.GetTouch(i);
            if (!bTouching) {
                // Get TouchBegin and position is in valid range
                if (IsPointInTouchArea(t.position) && t.phase == TouchPhase.Began) {
                    if (!IsPositionOverUI(t.position)) {
                        iFingerID = t.fingerId;
                        touchPos = t.position;
                        return true;
                    }
                }
            } else {
                if (iFingerID != -1 && iFingerID == t.fingerId) {
                    if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                    {
                        touchPos = t.position;
                        return true;
                    }
                }
            }
        }

        // Clearing the id once the tracked finger is gone lets a new finger be captured next
        // frame.
        if (bTouching) {
            iFingerID = -1;
        }
        return false;
    }

    // Do begin touch logic
    void DoBeginTouch ( Vector2 touchPos ) {
		// Fired before the player checks, so listeners receive it even when there is no main
		// player.
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_JOYSTICK_DOWN, null);
        if (CoreEntry.gTeamMgr.MainPlayer == null)
        {
            return;
        }
        PlayerObject player = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>();
        if (player == null)
        {
            return;
        }
        if (player != null && CoreEntry.gGameMgr.AutoFight)
        {
            player.CancleAutoSet();
        }

        stickCentrePos = touchPos;
        thumbPos = touchPos;
        lastThumbPos = thumbPos;


        // Center point correction
        float useAreaSize = thumbMaxOffSize + thumbSize;
        if (stickCentrePos.x < useAreaSize) {
            stickCentrePos = new Vector2(useAreaSize, stickCentrePos.y);
        }
        if (stickCentrePos.y < useAreaSize) {
            stickCentrePos = new Vector2(stickCentrePos.x, useAreaSize);
        }
        if (stickCentrePos.y > screenHeight - useAreaSize) {
            stickCentrePos = new Vector2(stickCentrePos.x, screenHeight - useAreaSize);
        }

        // Thumb correction
        Vector2 vdiff = thumbPos - stickCentrePos;
        // Pulls the thumb back onto the circle of radius thumbMaxOffSize around the corrected
        // centre.
        if (vdiff.magnitude > thumbMaxOffSize)
        {
            thumbPos = stickCentrePos + vdiff.normalized * thumbMaxOffSize;
            lastThumbPos = thumbPos;
        }

        Show();

        // Manual control turns off auto move and stops any PlayerAutoMove in progress.
        player.m_bAutoMove = false;
        PlayerAutoMove PlayerMove = player.gameObject.GetComponent<PlayerAutoMove>();
        if (PlayerMove)
        {
            PlayerMove.Stop(true);
        }
    }

    // Do update touch logic
    void DoTouchProccessing ( Vector2 touchPos ) {
        UpdateCentreAndThumbPos(touchPos);
        UpdateMoveDir();
    }


    // Do end touch logic
    public void DoEndTouch () {
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_JOYSTICK_UP, null);
       // The stick returns to its rest position before the stop callback runs.
       stickCentrePos = initPos;
        thumbPos = stickCentrePos;
        lastThumbPos = thumbPos;
       if (m_callbackStop != null) {
           m_callbackStop();
       }

       // DoBeginTouch returned early without MainPlayer, so this path checks for it as well.
       if ( CoreEntry.gGameMgr.AutoFight && CoreEntry.gTeamMgr.MainPlayer != null )
       {
           // With auto fight on, releasing the stick hands control back to the AI and auto move.
           CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().m_bUseAI = true;
           PlayerObject player = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>();
           player.m_bAutoMove = true;
       }
        
        Hide();
    }

    // Update Joystick centre pos and thumb pos
    void UpdateCentreAndThumbPos (Vector2 touchPos) {
        // Thumb pos
        thumbPos = touchPos;

        // Brake sudden acceleration
        Vector2 deltaDiff = thumbPos - lastThumbPos;
        float deltaDiffMag = deltaDiff.magnitude;
        deltaDiff.Normalize();
        // Example: at 60 fps the thumb moves at most 20 px toward the finger per frame, so a 100
        // px jump takes five frames.
        if (deltaDiffMag > Time.deltaTime * thumbMoveMaxSpeed) {
            thumbPos = lastThumbPos + deltaDiff * Time.deltaTime * thumbMoveMaxSpeed;
        }

        // Centre pos
        Vector2 vdiff = thumbPos - stickCentrePos;
        float vdiffmag = vdiff.magnitude;
        vdiff.Normalize();

        // Push centre pos when move bigger than max range, 
        if (vdiffmag > thumbMaxOffSize) {
            // When the thumb is beyond the range, the centre is dragged by the excess along the
            // same direction. An offset of 100 with a range of 88 moves the centre 12 px.
            stickCentrePos += vdiff * (vdiffmag - thumbMaxOffSize);
        }

        // Centre pos logic correction
        float useAreaSize = thumbMaxOffSize + thumbSize;
        // Unlike DoBeginTouch, this clamps the centre against all four screen edges.
        if (stickCentrePos.x < useAreaSize) {
            stickCentrePos = new Vector2(useAreaSize, stickCentrePos.y);
        }
        if (stickCentrePos.x > screenWidth - useAreaSize) {
            stickCentrePos = new Vector2(screenWidth - useAreaSize, stickCentrePos.y);
        }
        if (stickCentrePos.y < useAreaSize) {
            stickCentrePos = new Vector2(stickCentrePos.x, useAreaSize);
        }
        if (stickCentrePos.y > screenHeight - useAreaSize) {
            stickCentrePos = new Vector2(stickCentrePos.x, screenHeight - useAreaSize);
        }

        // Thumb correction
        Vector2 vnew = thumbPos - stickCentrePos;
        // Final clamp so the thumb never sits outside the range around the centre.
        if (vnew.magnitude > thumbMaxOffSize) {
            thumbPos = stickCentrePos + vnew.normalized * thumbMaxOffSize;
        }

        lastThumbPos = thumbPos;
    }

    // Update move direction
    void UpdateMoveDir () {
        // Last frame on the x,z direction
        dirCam = Camera.main.transform.forward;
        // Recomputed each frame so camera rotation changes how thumb input maps to world
        // directions.
        dirCam.y = 0;
        dirCam.Normalize();

        Vector2 vdiff = thumbPos - stickCentrePos;
        // Dead zone: offsets under 0.01 px send no move callback.
        if ( vdiff.magnitude < 0.01f) {
            return;
        }
        vdiff.Normalize();

        if (CoreEntry.gTeamMgr.MainPlayer == null)
        {
            return;
        }
        PlayerObject  player = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>();
        player.m_bAutoMove = false;

        PlayerAutoMove PlayerMove = player.gameObject.GetComponent<PlayerAutoMove>();
        if (PlayerMove)
        {
            PlayerMove.Stop(true);
            // From standing with auto fight on, a run state is requested and the AI is turned off
            // while the stick drives.
            if (player.actorBase.curActorState == ACTOR_STATE.AS_STAND && CoreEntry.gGameMgr.AutoFight)
            {
                StateParameter paramter = new StateParameter();
                paramter.state = ACTOR_STATE.AS_RUN;

                bool v = player.actorBase.RequestChangeState(paramter);
                CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().m_bUseAI = false;
            }

        }

        // Cross(up, dirCam) points to the camera's right on the ground plane, so positive thumb x
        // moves right and positive y moves forward.
        Vector3 dirLeft = Vector3.Cross(Vector3.up, dirCam);
        // The unit thumb direction is scaled by Time.deltaTime; pushing straight up gives dirCam
        // times deltaTime.
        Vector3 result = dirCam * vdiff.y * Time.deltaTime * 1f;
        result += dirLeft * vdiff.x * Time.deltaTime * 1f;
        if (m_callbackMove != null)
        {
            m_callbackMove(result);
        }
    }

    void Update () {
        // Input is ignored until the frame manager and this stick are both initialised.
        if (!FrameManager.Inited || !bInit) {
            return;
        }

        //no response when loading
        if (FrameManager.isDisableTouch)
        {
            return;
        }

        // not in main city or combat
        if (!MapMgr.Instance.InMainCity && CoreEntry.GameStart == false)
        {
            return;
        }

        Vector2 touchPos = new Vector2();
        // The four cases are: still held (update), just released (end), newly pressed (begin), or
        // idle.
        bool beingTouch = GetTouchState(ref touchPos);
        
        if (bTouching) {
            if (beingTouch) {
				DoTouchProccessing ( touchPos );
            } else {
                DoEndTouch();
            }
        } else if ( beingTouch ) {
            DoBeginTouch( touchPos );
        }
        // Stored after the branch so that each handler above sees the previous frame's state.
        bTouching = beingTouch;

        UpdateSpriteRect();
    }

    private void UpdateSpriteRect() {
        SetSpriteRect(ref backgroundSprite, stickCentrePos.x, stickCentrePos.y, touchSize * 2f, touchSize * 2f);
        SetSpriteRect(ref thumbSprite, thumbPos.x, thumbPos.y, thumbSize * 2f, thumbSize * 2f);
    }

    void SetSpriteRect(ref UISprite sprite, float centerX, float centerY, float width, float height) {
        float scaleRatio = FrameManager.FM.QueryUIScreenScaleRatio();
        // The screen-pixel centre is converted to world space through the UI camera; this is
        // skipped while the sprite is missing or the scale ratio is not positive.
        if (sprite != null && scaleRatio > 0) {
            Vector3 sceenPos = new Vector3(centerX, centerY, 0);
            Vector3 worldPos = uiCamera.ScreenToWorldPoint(sceenPos);
            sprite.gameObject.transform.position = worldPos;
        }
    }

    // Judge whether given pos is in joystick area
    bool IsPointInTouchArea ( Vector2 pos ) {
        // Only left screen can active
        bool isInArea = false;
        // Only the left half, midline included, can start the stick.
        if (pos.x <= screenWidth / 2) {
            isInArea = true;
        }
        return isInArea;
    }
}
}
