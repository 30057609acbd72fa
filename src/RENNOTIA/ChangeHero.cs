/*
 * A toggle that makes the team member at checkIndex the main player when clicked, and hides itself
 * one second after start if the team has no member at that index.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using System;

namespace RENNOTIA
{
    public class ChangeHero : MonoBehaviour
    {
        // 为了seriailzeField 能在设置窗口中显示所以搞成public 不要随便调用成public的变量
        // 可以通过select 查看checkindx 是否被 public ui序列化 如果序列化了 记得点击obj上的ui 打上勾勾
        public int checkIndex;
        
        // Use this for initialization
        void Start()
        {
            StartCoroutine(Wait(1));
        }

        IEnumerator Wait(float value)
        {
            LogMgr.UnityLog("Wait 前  玩家数量：" + CoreEntry.gTeamMgr.playerList.Count);
            yield return new WaitForSeconds(value);

            // Tested after the delay so the player list can fill first; e.g. index 2 with two
            // players hides the toggle.
            if (checkIndex >= CoreEntry.gTeamMgr.playerList.Count)
            {
                this.gameObject.SetActive(false);
            }

            LogMgr.UnityLog("Wait 后  玩家数量：" + CoreEntry.gTeamMgr.playerList.Count);
        }



        void Update()
        {

        }

        // mouse click
        void OnClick()
        {
            CoreEntry.gTeamMgr.changeMainPlayer(checkIndex);

            LogMgr.UnityLog("checkBox 被点击: " + checkIndex);
        }
    }
}
