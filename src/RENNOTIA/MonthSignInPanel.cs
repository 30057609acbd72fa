/*
 * Wraps the monthly sign-in record panel in a scale tween and routes sign events to it. Show and
 * Hide toggle rendering and, guarded by IsShow, subscribe or unsubscribe the two sign events
 * exactly once per open. When the open tween finishes, the record panel is shown, sign info is
 * requested and a connect-start event is fired. The sign-info reply fires connect-success before
 * it is forwarded. OnClose plays the closing tween and then hides.
 */
using UnityEngine;
using RENNOTIA;

/// <summary>
/// 活动面板
/// </summary>
 
namespace RENNOTIA
{
		public class MonthSignInPanel : PanelBase
		{


				public GameObject m_SmallBG;
				public SignInRecordPanel m_SignInRecordPanel;
				/// <summary>
				/// Keeps repeated Show or Hide calls from adding or removing the listeners twice.
				/// </summary>
				private bool IsShow = false;
				void Start ()
				{
		
				}

				public override void Init ()
				{
						base.Init ();
				}

				public override void Show (bool enable)
				{
						// The enable argument is ignored, and true is always passed on.
						base.Show (true);
						SetRendereActive (true);
						if (!IsShow) {
								IsShow = true;
								OnEnableShow ();
						}
				}

				public override void Hide (bool disable)
				{
						// The disable argument is ignored, and false is always passed on.
						base.Hide (false);
						SetRendereActive (false);
						if (IsShow) {
								IsShow = false;
								OnDisableShow ();
						}
				}

				private void OnDisableShow ()
				{
						CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_SIGN_INFO, OnRequestSignInfo);
						CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_SIGN_RESULT, OnGetSignResult);
				}

				private void OnEnableShow ()
				{
						CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_SIGN_INFO, OnRequestSignInfo);
						CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_SIGN_RESULT, OnGetSignResult);
						StartTweenScaleShow (m_SmallBG, OnShowFinish);

				}

				void OnRequestSignInfo (GameEvent ge, EventParameter paramter)
				{
						// Pairs with the connect-start event fired when sign info is requested.
						CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
						m_SignInRecordPanel.OnRequestSignInfo (ge, paramter);
				}

				void OnGetSignResult (GameEvent ge, EventParameter paramter)
				{
						m_SignInRecordPanel.OnRequestSignResult (ge, paramter);
				}

				private void OnShowFinish (GameObject obj)
				{
						int day = OperationalActivityMgr.Instance.GetOpenServerDay ();
						m_SignInRecordPanel.Show ();
						NetLogicGame.Instance.sendReqSignInfo ();
						CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_UI_PANEL_CONNECT_START, null);
				}

				public void OnClose ()
				{
						StartTweenScaleHide (m_SmallBG, CloseFinish);
				}

				void CloseFinish (GameObject obj)
				{
						// Hide runs only after the closing tween finishes, so the panel stays
						// visible while it shrinks.
						Hide (true);
				}

		}

}
