#if UNITY_5_1 || UNITY_5_0_1 || UNITY_5_0 || UNITY_4_6 || UNITY_4_5 || UNITY_4_7
#define UNITY
#endif

using System.Collections.Generic;//for list
using UnityEngine;

namespace RENNOTIA
{
	[behaviac.TypeMetaInfo("BossFleeAgent", "")]
public class BossFleeAgent : ActorAgent
{
    private bool m_btLoadResult;
    public string m_behaviorTree = "boss_flee";

    void Awake()
    {
    }

    void Start()
    {
        InitData();
    }

    void OnEnable()
    {
        InitNpc();
    }

    public void InitNpc()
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
