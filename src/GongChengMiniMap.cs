/*
 * Keeps a minimap of a MOBA-mode map in step with the actors in the scene. OnEnable clears the map
 * sprite's children and creates one icon for each teammate, challenge-team player and enemy, keyed
 * by actor in m_FlagMapping. DelayInit then polls until two reference actors exist and derives the
 * world-to-map origin and scale. After that, DelayShowTower polls the same way for two tower
 * actors and adds their icons. OnGUI moves each mapped icon and hides the icons of dead actors.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class GongChengMiniMap:MonoBehaviour{
    public UISprite m_SpriteMap;
    /// <summary>
    /// World origin of the map, set by DelayInit to 20 units on x before the actor with resource ID
    /// 42512; until then it is the zero vector.
    /// </summary>
    Vector3 m_SourcePoint;
    Dictionary<GameObject, GameObject> m_FlagMapping;
    /// <summary>
    /// Map units per world unit; stays 1 until DelayInit succeeds, so icons drawn before that use
    /// raw world offsets.
    /// </summary>
    float m_Scale = 1;

	/// <summary>
	/// Runs for each GUI event. World x becomes map x and world z becomes map y, offset from
	/// m_SourcePoint and multiplied by m_Scale; with m_Scale 2, an actor 20 units past the origin
	/// on x lands at map x 40. Actors without an ActorBase keep their last icon state.
	/// </summary>
	void OnGUI()
    {
        if (!CoreEntry.IsMobaGamePlay())
        {
            return;
        }
        List<GameObject> keys = new List<GameObject>(m_FlagMapping.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            GameObject temp = keys[i];
            ActorBase actor = temp.GetComponent<ActorBase>();
            if (actor == null)
                continue;
            if (actor.IsDeath())
            {
                m_FlagMapping[temp].SetActive(false);
            }
            else
            {
                m_FlagMapping[temp].SetActive(true);
            }
            Vector3 del = temp.transform.position - m_SourcePoint;
            m_FlagMapping[temp].transform.localPosition = new Vector3(del.x * m_Scale, del.z * m_Scale, 1);
        }
	}

    void ClearIcon()
    {
        // Collects the children first and then destroys them, which removes the icons left by an
        // earlier enable, tower icons included.
        Transform spTrans = m_SpriteMap.gameObject.transform;
        BetterList<Transform> childs = new BetterList<Transform>();
        for (int i = 0; i < spTrans.childCount; i++)
        {
            Transform trans = spTrans.GetChild(i);
            childs.Add(trans);
        }
        for (int i = 0; i < childs.size; i++)
        {
            Destroy(childs[i].gameObject);
        }
    }
    void OnEnable()
    {
        if (!CoreEntry.IsMobaGamePlay())
        {
            return;
        }
        
        // Keys must be unique across the team, challenge-team and enemy lists, because
        // Dictionary.Add throws on a repeated actor.
        m_FlagMapping = new Dictionary<GameObject, GameObject>();
        m_FlagMapping.Clear();
        ClearIcon();
        GameObject obj;
        for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
        {
            if (CoreEntry.gTeamMgr.playerList[i] == CoreEntry.gTeamMgr.MainPlayer)
            {
                obj = NGUITools.AddChild(m_SpriteMap.gameObject,
                    (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PanelFightUI/MiniMapItem/PlayerItem", 0f, string.Empty, true));
                m_FlagMapping.Add(CoreEntry.gTeamMgr.playerList[i], obj);
            }
            else
            {
                obj = NGUITools.AddChild(m_SpriteMap.gameObject,
                    (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PanelFightUI/MiniMapItem/TeammateItem", 0f, string.Empty, true));
                m_FlagMapping.Add(CoreEntry.gTeamMgr.playerList[i], obj);
            }
        }
        for (int i = 0; i < CoreEntry.gChallengeTeamMgr.playerList.Count; i++)
        {
            obj = NGUITools.AddChild(m_SpriteMap.gameObject,
                (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PanelFightUI/MiniMapItem/EnemyItem", 0f, string.Empty, true));
            m_FlagMapping.Add(CoreEntry.gChallengeTeamMgr.playerList[i], obj);
        }
        // Enemies are added only when the current online game manager is a MobaBaseMgr.
        MobaBaseMgr mgr = CoreEntry.GetCurrentOnlineGameMgr() as MobaBaseMgr;
        if (mgr != null)
        {
            for (int i = 0; i < mgr.EnmeyList.Count; i++)
            {
                obj = NGUITools.AddChild(m_SpriteMap.gameObject,
                    (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PanelFightUI/MiniMapItem/EnemyItem", 0f, string.Empty, true));
                m_FlagMapping.Add(mgr.EnmeyList[i].gameObject, obj);
            }
        }

        DelayInit();
    }
   
    /// <summary>
    /// Retries through Invoke every 0.5 s while either reference actor is missing. The map spans
    /// their distance plus 20 units of margin on each side: for actors 160 apart, dis is 200, and a
    /// 400-wide sprite gives m_Scale 2.
    /// </summary>
    void DelayInit()
    {
        GameObject leftPoint = CoreEntry.gGameMgr.GetActorObjectByResID(42512);
        GameObject rightPoint = CoreEntry.gGameMgr.GetActorObjectByResID(42612);
        if (leftPoint == null || rightPoint == null)
        {
            Invoke("DelayInit", 0.5f);
            return;
        }
        CancelInvoke("DelayInit");
        m_SourcePoint = new Vector3(leftPoint.transform.position.x - 20, leftPoint.transform.position.y, leftPoint.transform.position.z);
        float dis = Vector3.Distance(rightPoint.transform.position, leftPoint.transform.position) + 40;
        m_Scale = m_SpriteMap.width/dis;

        // Tower icons are placed only after this point, so they use the final origin and scale.
        DelayShowTower();
    }

    /// <summary>
    /// Reads the current map's main task and uses taskParamete2 and taskParamete1 as resource IDs
    /// for the two towers, retrying every 0.5 s until both exist. Each icon is positioned with the
    /// same projection as OnGUI and is registered in m_FlagMapping, so OnGUI keeps it updated and
    /// hides it when its tower dies.
    /// </summary>
    void DelayShowTower()
    {
        task gongchengTask = CsvLoader.GetRecordtask(CoreEntry.gCurrentMapDesc.mainTaskId);

        GameObject doorTower = CoreEntry.gGameMgr.GetActorObjectByResID(gongchengTask.taskParamete2);
        GameObject crystalTower = CoreEntry.gGameMgr.GetActorObjectByResID(gongchengTask.taskParamete1);
        if (doorTower == null || crystalTower == null)
        {
            Invoke("DelayShowTower", 0.5f);
            return;
        }
        CancelInvoke("DelayShowTower");
        GameObject obj = NGUITools.AddChild(m_SpriteMap.gameObject,
            (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PanelFightUI/MiniMapItem/TowerItem", 0f, string.Empty, true));
        Vector3 del = doorTower.transform.position - m_SourcePoint;
        obj.transform.localPosition = new Vector3(del.x * m_Scale, del.z * m_Scale, 1.0f);
        m_FlagMapping.Add(doorTower, obj);

        obj = NGUITools.AddChild(m_SpriteMap.gameObject,
            (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/PanelFightUI/MiniMapItem/TowerItem", 0f, string.Empty, true));
        del = crystalTower.transform.position - m_SourcePoint;
        obj.transform.localPosition = new Vector3(del.x * m_Scale, del.z * m_Scale, 1.0f);
        m_FlagMapping.Add(crystalTower, obj);
    }
}
