/*
 * Popup listing the box ranking reward tiers. Enabling it plays a pop-in scale tween on
 * ScaleContainer (0.1, then 1.1, 0.9 and 1 in 0.1-second steps), and only when the tween ends does
 * ShowInfo fill the list. ShowInfo filters the rank configs down to the current activity id and
 * hands them to the DragParent. The return button and the mask both play a shrink tween and then
 * deactivate the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;



	public class AcitiveBoxRankPanel : PanelBase
	{

		public delegate void VoidDelegate(GameObject go);
		public GameObject mMaskobj;

		public GameObject mReturnBtnobj;

		public UIScrollView m_scrollview;
		public DragParent m_dragParent;
		public UIGrid m_grid;

		private string itempath = "UI/Prefabs/OperationalActivityPanel/AcitiveBox/AcitiveBoxRankItem";

		private GameObject InstantiateResource(string strPrefab)
		{
			GameObject win = CoreEntry.gResLoader.Load(strPrefab, 0.0f, string.Empty, true) as GameObject;
			if (null == win)
			{
				return win;
			}
			win = Instantiate(win) as GameObject;
			return win;
		}


		void Awake()
		{
			UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
			UIEventListener.Get(mMaskobj).onClick      = OnClose;
		}


		void Start () 
		{
			
		}
		
		
		void OnEnable ()
		{
			StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject,OnWindowShowFinish);
		}
		
		
		void OnDisable () 
		{
		}

		private void ShowInfo()
		{
			m_scrollview.gameObject.SetActive(true);
			int curID = OperationalActivityMgr.Instance.GetAcitiveBoxId();
			// Ids of zero or below leave the list as it was.
			if (curID <= 0)
			{
				return;
			}

			MsgData_sGodCardBoxCfg info = OperationalActivityMgr.Instance.m_GodCardBoxCfg;
			if (info == null)
			{
				return;
			}

			if (info.GodBoxRank == null)
			{
				return;
			}

			List<object> mWhole1s = new List<object>();

			for (int i = 0; i < info.GodBoxRank.Count; i++)
			{
				MsgData_stGodCardBoxRankCfg item = info.GodBoxRank[i];

				if (item.activityid != curID)
				{
					continue;
				}

				mWhole1s.Add(item);
				
			}

			// Builds the list from the rank item prefab; every entry is passed to
			// AcitiveBoxRankItem.Init as its rank config.
			m_dragParent.Init<object>(CoreEntry.gResLoader.Load(itempath, 0.0f, string.Empty, true) as GameObject,8, mWhole1s, 0, 90, 1, true,false,false);
		}

		void OnWindowShowFinish(GameObject obj)
		{
			ShowInfo();
		}

		public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
		{
			// Starts small so that the first tween grows it.
			obj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			
			StartCoroutine(TweenAnimationShow(obj, finishCallback));
		}
		
		/// <summary>
		/// Each TweenScale runs 0.1 seconds, and the matching wait lets it finish before the next
		/// one starts. The callback fires after about 0.3 seconds.
		/// </summary>
		IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
		{
			TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1f));
			yield return new WaitForSeconds(0.1f);
			TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1f));
			yield return new WaitForSeconds(0.1f);
			TweenScale.Begin(obj, 0.1f, new Vector3(1f, 1f, 1f));
			yield return new WaitForSeconds(0.1f);
			
			if (finishCallback != null)
			{
				finishCallback(obj);
			}
		}
		
		public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
		{
			StartCoroutine(TweenAnimationHide(obj, finishCallback));
		}
		
		
		IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
		{
			TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1f));
			yield return new WaitForSeconds(0.1f);
			
			if (finishCallback != null)
			{
				finishCallback(obj);
			}
		}
		
		void OnHideFinish(GameObject obj)
		{
			// Deactivates the whole panel, so the next enable replays the pop-in tween and
			// rebuilds the list.
			gameObject.SetActive(false);
		}


		public void OnClose(GameObject obj)
		{
			StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject,OnHideFinish);
		}
	}
