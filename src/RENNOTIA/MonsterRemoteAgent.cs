#if UNITY_5_1 || UNITY_5_0_1 || UNITY_5_0 || UNITY_4_6 || UNITY_4_5 || UNITY_4_7
#define UNITY
#endif

using System.Collections.Generic;//for list
using UnityEngine;

namespace RENNOTIA
{
	[behaviac.TypeMetaInfo("MonsterRemoteAgent", "")]
public class MonsterRemoteAgent : ActorAgent
{
    private bool m_btLoadResult;
    public string m_behaviorTree = "monster_Remote";

    void Awake()
    {
        InitMonsterRemote();
    }

    void Start()
    {
        InitData();
    }

    void OnEnable()
    {
        InitMonsterRemote();
    }

    public void InitMonsterRemote()
    {
        Init();
        SetIdFlag(1u);
        if (m_behaviorTree.Length > 0)
        {
            m_btLoadResult = btload(m_behaviorTree, true);
            if (m_btLoadResult)
            {
                btsetcurrent(m_behaviorTree);
            }
            else
            {
                Debug.LogError("load bt tree failed! " + m_behaviorTree);
            }
        }
    }

    void Update()
    {
        behaviac.Workspace.LogFrames();
        behaviac.Workspace.HandleRequests();
        behaviac.Workspace.HotReload();
        if (!CoreEntry.GameStart)
        {
            return;
        }
        if (m_btLoadResult)
        {
            behaviac.EBTStatus status = btexec();
            if (status != behaviac.EBTStatus.BT_RUNNING)
            {
                btunload(m_behaviorTree);
                m_btLoadResult = false;
            }
        }
    }
}
}
