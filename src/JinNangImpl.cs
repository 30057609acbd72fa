/*
 * Lays out one card per entry of JinNangMgr.Instance.JinNangList as children of this object,
 * reusing existing children, adding more from the prefab and hiding any extras. Dragging a card
 * upward past y 20 launches it. The card flies up, explodes and fades, the screen flashes, its
 * skill is cast through useSkill, and the card is hidden. Releasing a card that has not launched
 * tweens it back to y 0. After each launch, once no child of this object is active, the background
 * slides down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

/// <summary>
///     锦囊实现类，包括拖拽。放锦囊，界面跳转等等。
/// </summary>
public class JinNangImpl : MonoBehaviour
{
    ///     闪光面板
    public GameObject m_flashScreen;

    /// <summary>
    /// Moved to the origin on each init and tweened to y -100 when every card is used.
    /// </summary>
    public GameObject m_bg;

    public UILabel m_curName;
    private JinNangCard m_curDragCard; //当前拖动的卡牌
    private GameObject m_blackCamera;

    /// <summary>
    /// True from the start of a launch until two seconds after the skill is cast.
    /// </summary>
    public bool isLuncher = false;

    public GameObject m_ItemsContainer;

    private string CardPrefabPath = "UI/Prefabs/JinNang/JinNangCard";

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
    }

    void OnEnable()
    {
        // Each activation hides the flash and stops any coroutine left over from before, then
        // rebuilds the cards after a short delay.
        m_flashScreen.SetActive( false );
        ///当重新激活的时候
        StopAllCoroutines();
        StartCoroutine( delayInit() );
    }
    /// <summary>
    /// Counts any active child of this transform, card or not; with no children it returns true.
    /// </summary>
    private bool IsAllUse()
    {
        for ( int i = 0; i < this.transform.childCount; ++i )
        {
            GameObject obj = this.transform.GetChild( i ).gameObject;
            JinNangCard jinNanf = obj.GetComponent<JinNangCard>();
            if ( obj.activeSelf )
            {
                return false;
            }
        }

        return true;

    }

    private IEnumerator delayInit()
    {
        yield return new WaitForSeconds( 0.1f );
        m_bg.transform.localPosition = Vector3.zero;
        GameObject cardPrefab = CoreEntry.gResLoader.Load( CardPrefabPath ) as GameObject;
        // The prefab's width sets the spacing: a width of 100 places cards at x 0, 120 and 240.
        UIWidget widget = cardPrefab.GetComponent<UIWidget>();

        int cardCount = JinNangMgr.Instance.JinNangList.Count;
        for ( int i = 0; i < cardCount; ++i )
        {
            GameObject obj;
            if ( i < this.transform.childCount )
            {
                obj = this.transform.GetChild( i ).gameObject;
                // Reused cards get their scale and alpha reset in case a launch left them changed.
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<UIWidget>().alpha = 1;
            }
            else
            {
                obj = NGUITools.AddChild( this.gameObject, cardPrefab );
            }
            obj.SetActive( true );
            // The collider is switched back on because a launch disables it, and the drag and
            // press handlers ignore cards without it.
            obj.collider.enabled = true;
            obj.transform.localPosition = new Vector3( (widget.width + 20) * i, 0 );
            JinNangCard cardItem = obj.GetComponent<JinNangCard>();
            cardItem.setJinNangData( JinNangMgr.Instance.JinNangList[i] );
            // These assignments overwrite the listener's delegates, so reused children don't
            // collect duplicate handlers.
            UIEventListener.Get( obj ).onDrag = this.onItemDrap;
            UIEventListener.Get( obj ).onDrop = this.onItemDrop;
            UIEventListener.Get( obj ).onClick = this.onItemClick;
            UIEventListener.Get( obj ).onLongPress = onItemLongPress;
            UIEventListener.Get( obj ).onPress = onItemPress;

        }
        // Children beyond the list count are hidden when the list has shrunk.
        for ( int i = cardCount; i < this.transform.childCount; ++i )
        {
            this.transform.GetChild( i ).gameObject.SetActive( false );
        }
    }

    private IEnumerator playLuncherCard( GameObject go )
    {
        JinNangCard card = go.GetComponent<JinNangCard>();
        JinNangData data = card.JinNangData;
        m_curName.text = data.Name;
        card.m_moveEffect.SetActive( true );
        isLuncher = true;
        // Disabling the collider keeps drag and release handling off this card for the rest of the
        // launch.
        go.collider.enabled = false;
        // Flies the card up by 80% of the screen height, for example 864 pixels on a 1080 screen,
        // ignoring time scale.
        TweenPosition tp = TweenPosition.Begin( go, 0.2f, new Vector3( go.transform.localPosition.x, go.transform.localPosition.y + Screen.height * 0.8f ) );
        tp.ignoreTimeScale = true;
        yield return StartCoroutine( tp.WaitFinished() );
        card.m_moveEffect.SetActive( false );
        card.m_explodeEffect.SetActive( true );

        // Scale and fade run together; the wait follows the longer fade of 0.15 seconds.
        TweenScale ts = TweenScale.Begin( go, 0.1f, new Vector3( 2, 2, 2 ) );
        TweenAlpha ta = TweenAlpha.Begin( go, 0.15f, 0 );
        yield return StartCoroutine( ta.WaitFinished() );
        yield return new WaitForSeconds( 0.1f );
        // The flash goes from alpha 0 to 1 over 0.2 seconds and holds for 0.3 seconds. It then
        // starts a 0.4 second fade that is not waited on.
        m_flashScreen.SetActive( true );
        m_flashScreen.GetComponent<UIWidget>().alpha = 0;
        ta = TweenAlpha.Begin( m_flashScreen, 0.2f, 1 );
        ta.ignoreTimeScale = true;
        yield return StartCoroutine( ta.WaitFinished() );
        yield return new WaitForSeconds( 0.3f );
        ta = TweenAlpha.Begin( m_flashScreen, 0.4f, 0 );
        ta.ignoreTimeScale = true;
        // Time scale is set back to 1 before the skill is cast.
        CoreEntry.gTimeMgr.TimeScale = 1;
        useSkill( go );
        // The card is hidden, reset to full alpha and scale, then parked at y -200; delayInit puts
        // it back at y 0 on the next layout.
        go.GetComponent<UIWidget>().alpha = 1;
        go.SetActive( false );
        card.m_explodeEffect.SetActive( false );

        go.transform.localScale = new Vector3( 1, 1, 1 );
        yield return new WaitForSeconds( 0.1f );
        go.GetComponent<UIWidget>().alpha = 1;
        go.transform.localPosition = new Vector3( go.transform.localPosition.x, -200 );
        yield return new WaitForSeconds( 2 );
        // After two more seconds the launch flag clears, the flash is hidden and the used-up check
        // runs.
        isLuncher = false;
        go.GetComponent<UIWidget>().alpha = 1;
        m_flashScreen.SetActive( false );
        ///判断是否放完
        bool isAllUse = IsAllUse();
        ///如果放完，则锦囊收回去，如果没有放完保持原样
        if(isAllUse)
        {
            TweenPosition.Begin( m_bg, 0.8f, new Vector3( 0, -100, 0 ) );
            LogMgr.UnityLog( "所有锦囊放完了" + isAllUse );
        }

    }

    public void useSkill( GameObject go )
    {
        JinNangCard card = go.GetComponent<JinNangCard>();
        JinNangData data = card.JinNangData;

        int skillID = data.SkillID;
        // Cards with a skill ID of 0 or less cast nothing.
        if ( skillID > 0 )
        {
            SkillDesc descConsume = CsvLoader.GetRecordSkillDesc( skillID );
            SkillClassDisplayDesc displayDesc = CoreEntry.gGameDBMgr.GetSkillClassDisplayDesc( descConsume.skillDisplayID );
            // The dark camera is created once, parented to the main camera, and reused for later
            // casts.
            if ( m_blackCamera == null )
            {
                m_blackCamera = Instantiate( CoreEntry.gResLoader.Load( "Effect/jinNang/Camera" ) ) as GameObject;
                m_blackCamera.transform.parent = Camera.mainCamera.transform;
            }

            m_blackCamera.SetActive( true );
            // Cancelling first restarts the timer on repeated casts. skillEndTime is scaled by
            // 0.001 as milliseconds, so a value of 3000 hides the camera after 1.5 seconds.
            CancelInvoke( "delayHideCamera" );
            Invoke( "delayHideCamera", descConsume.skillEndTime * 0.5f * 0.001f );
            GameObject prefab = CoreEntry.gGameObjPoolMgr.InstantiateSkillBase( displayDesc.prefabPath );
            SkillBase skill = prefab.GetComponent<SkillBase>() as SkillBase;
            // The skill object comes from the pool manager and is started for the main player.
            skill.Init( CoreEntry.gTeamMgr.MainPlayer, skillID, false );
        }
    }

    /// <summary>
    ///     延迟关闭黑屏摄像机
    /// </summary>
    void delayHideCamera()
    {
        if ( m_blackCamera != null )
        {
            m_blackCamera.SetActive( false );
        }
    }

    private void onItemDrap( GameObject go, Vector2 delta )
    {
        // Cards in the middle of a launch have their collider off and are ignored.
        if ( !go.collider.enabled )
        {
            return;
        }
        // Only upward movement is applied; downward drag deltas leave the card where it is.
        if ( delta.y > 0 )
        {
            JinNangCard card = go.GetComponent<JinNangCard>();
            if ( !card.m_moveEffect.activeSelf )
            {
                card.m_moveEffect.SetActive( true );
            }

            go.transform.localPosition = new Vector3( go.transform.localPosition.x, go.transform.localPosition.y + delta.y );
            // Crossing y 20 launches the card: from y 0, three drags of 8 reach 24 and trigger it.
            // The collider is then off, so later drag events for this card stop at the check
            // above.
            if ( go.transform.localPosition.y > 20 )
            {
                releaseScrollDrag();
                StartCoroutine( playLuncherCard( go ) );
            }
        }
    }

    private void onItemClick( GameObject go )
    {
        if ( m_curDragCard != null )
        {
            return;
        }
    }

    /// <summary>
    ///     当界面放开时候
    /// </summary>
    /// <param name="go"></param>
    /// <param name="draggedObject"></param>
    private void onItemDrop( GameObject go, GameObject draggedObject )
    {
        LogMgr.Log( "on Drop    delta" );
        if ( m_curDragCard != null )
        {
            Destroy( m_curDragCard );
            m_curDragCard = null;
        }
    }

    /// <summary>
    ///     放开scrollView的拖拽功能，激活scrollView的拖拽功能
    /// </summary>
    private void releaseScrollDrag()
    {
        if ( UICamera.currentTouch != null )
        {
            // Hands the current touch's drag to this panel object so the card stops following the
            // finger.
            UICamera.currentTouch.dragged = gameObject;
        }
    }

    /// <summary>
    ///     当长按的时候
    /// </summary>
    /// <param name="go"></param>
    private void onItemLongPress( GameObject go )
    {
        if ( m_curDragCard == null )
        {
            CardTeamItem cardItem = go.GetComponent<CardTeamItem>();
        }
    }

    private void onItemPress( GameObject go, bool isPress )
    {
        // When a card that hasn't launched is released, it slides back to y 0 and its move effect
        // is turned off.
        if ( !isPress && go.collider.enabled )
        {
            TweenPosition.Begin( go, 0.2f, new Vector3( go.transform.localPosition.x, 0 ) );
            JinNangCard card = go.GetComponent<JinNangCard>();
            card.m_moveEffect.SetActive( false );
        }
    }
}
