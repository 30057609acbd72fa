/*
 * Repeats the reconnect login every half second while listening for connection-status events. Each
 * status code is logged as a text line.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class TestRelogin : MonoBehaviour {

		public float req =1f;

		void Start () {
			CoreEntry.gEventMgr.AddListener (GameEvent.GE_CONNECTINFO , onEventConnectInfo);
			Invoke("Relogin",0.5f);
		}

		void Relogin()
		{
			NetLogicLogin.Instance.reconnectLogin ();
			// Rescheduling from within the method keeps the retry going with no end condition
			// here.
			Invoke("Relogin",0.5f);
			Debug.LogWarning("reconnect Login...");
		}

		void Update () {

		}

		void OnEnable()
		{
			// OnEnable also schedules Relogin, on top of the call in Start.
			Invoke("Relogin",0.5f);
		}


		public void onEventConnectInfo(GameEvent ge,EventParameter paramter)
		{
			string showStr = string.Empty;
			// Codes outside 0–7 leave showStr empty.
			switch (paramter.intParameter)
			{
			case 0:
				showStr = "连接登陆服...";
				break;
			case 1:
				showStr = "登陆成功...";
				break;
			case 2:
				showStr = "帐号或密码错误，请检查...";
				break;
			case 3:
				showStr = "连接登陆服失败！请检查是否已连接网络";
				break;
			case 4:
				showStr = "获取角色信息...";
				break;
			case 5:
				showStr = "角色获取成功...";
				break;
			case 6:
				showStr = "登陆游戏服...";
				break;
			case 7:
				showStr = "进入游戏...";
				break;
			}
			
			Debug.LogWarning("reconnect Login..." + showStr);
		}

	}

}
