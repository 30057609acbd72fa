/*
 * Lists four scene names on buttons WorkFrame/0 to WorkFrame/3 and, after a confirmation box,
 * loads the map chosen for the clicked button. The clicked index is kept in mIndex between the
 * click and the confirm callback, and GetMapName turns it into a map name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
	public class SceneFrameImpl : MonoBehaviour
	{
		private int mIndex = -1;
		
		private Dictionary<int, string> mSceneMap = new Dictionary<int, string>();
		
		public SceneFrameImpl()
		{}
		
		// Use this for initialization
		void Start()
		{
			RegisterScene("map_a");
			RegisterScene("map_b");
			RegisterScene("map_c");
			RegisterScene("map_d");
			
			Transform tf = null;
			// RegisterScene keys each name by the map's count at insertion, so keys run 0, 1, 2, 3
			// and match the button names; missing buttons are skipped.
			for(int i=0, j = mSceneMap.Count; i<j; i++)
			{
				string uiName = "WorkFrame/" + i;
				tf = this.gameObject.transform.Find(uiName);
				if(tf)
				{
					GameObject btnOj = tf.gameObject;
					UILabel label = btnOj.GetComponentInChildren<UILabel>();
					label.text = mSceneMap[i];
					UIEventListener.Get(btnOj).onClick = SceneBtnClick;
				}
			}
			
			tf = this.gameObject.transform.Find("WorkFrame/CloseBtn");
			if(tf != null)
				UIEventListener.Get(tf.gameObject).onClick = CloseBtnClick;
		}
		
		private void RegisterScene(string name)
		{
			mSceneMap.Add(mSceneMap.Count, name);
		}
		
		void SceneBtnClick(UnityEngine.GameObject btnObj)
		{
			// The button's object name must be a number that is also a key in mSceneMap.
			mIndex = int.Parse(btnObj.name);
			ModuleServer.MS.GShellMgr.MessageBox(
				"进入场景",
				"确认进入场景" + mSceneMap[mIndex] + "么?",
				true,
				new MsgboxCallback(DoEnterScene)
			);
		}
		
		void CloseBtnClick(UnityEngine.GameObject btnObj)
		{
			FrameManager.FM.HideUIByName("SceneFrame");
		}
		
		void DoEnterScene()
		{
			LogMgr.UnityLog("场景: index["+mIndex+"],name["+mSceneMap[mIndex]+"]");
			string mapName = GetMapName(mIndex);
			if(!string.IsNullOrEmpty(mapName))
			{
				LogMgr.UnityLog("进入场景: " + mapName);
				FrameManager.FM.HideUIByName("SceneFrame");
				LoadingWindowImpl.LoadScene(mapName);
			} else
				Debug.LogError("未配置地图!");
		}
		
		/// <summary>
		/// An index without a case returns an empty string, which DoEnterScene logs as an error
		/// instead of loading a map.
		/// </summary>
		private string GetMapName(int index)
		{
			string retValue = string.Empty;
			switch(index)
			{
			case 0:
				retValue = "cs_map_02_a";
				break;
			case 1:
				retValue = "cs_map_02_b";
				break;
			case 2:
				retValue = "cs_map_02_c";
				break;
			case 3:
				retValue = "xlys005";
				break;
			case 4:
				retValue = "jcsd";
				break;
			}
			return retValue;
		}
		
		// Update is called once per frame
		void Update()
		{
		
		}
	}
}
