/*
 * Wires a scene-select button whose click shows or hides the frame named SceneFrame.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class SceneBarImpl : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			GameObject btn = this.gameObject.transform.Find("SceneBtn").gameObject;
			if(btn)
				UIEventListener.Get(btn).onClick = SceneBtnClick;
			
			UILabel label = this.gameObject.transform.Find("SceneBtn/Label").GetComponent<UILabel>();
			label.text = "选择场景";
		}
		
		void SceneBtnClick(UnityEngine.GameObject btnObj)
		{
			UnityEngine.GameObject obj = null;
			// Does nothing when FrameManager finds no frame with that name; otherwise flips its
			// active flag.
			if(FrameManager.FM.QueryFrameWithName("SceneFrame", out obj))
			{
				if(obj.activeSelf)
				{
					LogMgr.UnityLog("hide scene frame");
					obj.SetActive(false);
				} else
				{
					LogMgr.UnityLog("show scene frame");
					obj.SetActive(true);
				}
			}
		}

		// Update is called once per frame
		void Update()
		{
		}
	}
}
