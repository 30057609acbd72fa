/*
 * Starts a duel against another actor. RequestCompete asks the server for the target's view data.
 * A coroutine then polls ActorViewDict until that data is there, stores it in PvpPlayerDataSource
 * and asks to enter dungeon 810. The enter-scene listener is registered when the singleton is
 * first created and reacts only to map 810: it resets the game core, marks the PVP type as compete
 * and loads the map's scene.
 */
using RENNOTIA;
using System.Collections;
using UnityEngine;

public class CompeteMgr : GameMgr
{
    static CompeteMgr m_CompeteMgr;

    public static CompeteMgr Instance
    {
        get
        {
            // The singleton is created lazily, and the enter-scene listener is registered at that
            // moment only.
            if (m_CompeteMgr == null)
            {
                m_CompeteMgr = new CompeteMgr();
                m_CompeteMgr.RegistNetMsg();
            }
            return m_CompeteMgr;
        }
    }

    //进入副本的网络消息监听
    public void RegistNetMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);
    }

    //比武的入口函数
    public void RequestCompete(int actorId)
    {
        NetLogicGame.Instance.sendReqActorViewData((uint)actorId, eActorViewActorDataReqType.OnClickLook);
        CoreEntry.Helper.StartCoroutine(WaitForMsg(actorId));
    }

    IEnumerator WaitForMsg(int actorId)
    {
        // Checks every 0.1 seconds for an entry for actorId; if the current map stops being a
        // COMPETE map, the coroutine ends without entering.
        while (!ActorViewDict.ContainsKey(actorId))
        {
            if (CoreEntry.gCurrentMapDesc.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.COMPETE)
                yield break;
            yield return new WaitForSeconds(0.1f);
        }
        // This check also covers the case where the data was already present and the loop body
        // never ran.
        if (CoreEntry.gCurrentMapDesc.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.COMPETE)
            yield break;
        PvpPlayerDataSource.Instance.ViewActorData = ActorViewDict[actorId];
        PvpPlayerDataSource.Instance.IsRealPlayer = true;
        PvpPlayerDataSource.Instance.FightStart = false;
        // The same map id that onEventEnterFuben filters on, so this request leads to the scene
        // load below.
        NetLogicGame.Instance.sendEnterFuben(810);
    }

    private void onEventEnterFuben(GameEvent ge, EventParameter paramter)
    {
        MsgData_sEnterScene msg = paramter.msgParameter as MsgData_sEnterScene;
        if (msg != null)
        {
            //只处理比武地图
            if (msg.mapid != 810)
                return;

            //进入了pvp场景，需要复位相关属性
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            // Runs after the page is switched to GAME and before the fight setup and PvpType
            // assignment that follow.
            CoreEntry.CoreInit();

            //关闭遗留和不用的界面
            CoreEntry.enterFight();

            //设置战斗类型
            CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
            CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_COMPETE;

            Configs.MapDesc mapDesc = Configs.CsvLoader.GetRecordMapDesc(msg.mapid);
            LoadingWindowImpl.LoadScene(mapDesc.sceneName);
        }
    }
}
