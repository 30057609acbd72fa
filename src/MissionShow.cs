/*
 * Fight-screen task panel that shows a wave counter on wave-kill maps and a health bar for the
 * task's NPC. Setup runs one second after each enable in delayInit. It reads the current map's
 * record, binds the NPC actor to the slider, and for task systems 2 and 4 subscribes to the
 * monster-loaded event that refreshes the wave text. Update then polls the bound actor's HP each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LogMgr = RENNOTIA.LogMgr;

/// <summary>
/// 任务显示界面显示
/// </summary>
public class MissionShow : MonoBehaviour
{
    public UILabel m_wavePrompt;
    public UISprite m_icon;
    public UISliderEx m_sliderEx;
    public GameObject m_iconParent;

    /// <summary>
    /// Becomes 1 once the first wave text is written, so later enables keep the existing text
    /// instead of writing wave 1 again.
    /// </summary>
    private int m_curWave;

    private RENNOTIA.ActorBase m_actor;

    void Start()
    {
    }

    void Awake()
    {
        m_curWave = 0;
    }

    /// <summary>
    /// Returns the first valid actor in the game manager's list whose type is AT_NPC, or null if
    /// there is none.
    /// </summary>
    RENNOTIA.ActorBase getNpc()
    {
        GameObject[] list = RENNOTIA.CoreEntry.gGameMgr.actorGameObjectList;
        for (int i = 0; i < list.Length; i++)
        {
            if (!RENNOTIA.GameLogicMgr.checkValid(list[i]))
                continue;
            if (list[i].GetComponent<RENNOTIA.ActorBase>().actorType == RENNOTIA.ActorType.AT_NPC)
            {
                return list[i].GetComponent<RENNOTIA.ActorBase>();
            }
        }
        return null;
    }


    void OnEnable()
    {
        // Both stay hidden until delayInit has run, and this class never shows the icon group
        // again.
        m_wavePrompt.gameObject.SetActive(false);
        m_iconParent.SetActive(false);
        StartCoroutine(delayInit());
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_EVENT_AFTER_MONSTER_LOADED, onWaveChange);
    }
    IEnumerator delayInit()
    {
        yield return new WaitForSeconds(1.0f);

        Configs.MapDesc mapDesc = Configs.CsvLoader.GetRecordMapDesc(RENNOTIA.MainRole.Instance.mapid);
        if (mapDesc == null)
        {
            // yield return true only pauses for one frame; the later mapDesc null check is what
            // skips the wave setup.
            yield return true;
        }

        if (RENNOTIA.TaskMgr.Instance.GetNpcID() > 0)
        {
            GameObject go = RENNOTIA.CoreEntry.gGameMgr.GetActorObjectByResID(RENNOTIA.TaskMgr.Instance.GetNpcID());
            if (go != null)
            {
                RENNOTIA.ActorBase actor = go.GetComponent<RENNOTIA.ActorBase>();
                m_actor = actor;
                m_sliderEx.MaxValue = actor.maxHp;
                m_sliderEx.CurValue = actor.maxHp;
            }
        }

        if (mapDesc != null)
        {
            //任务为波次击杀
            if (mapDesc.TaskSystem == 2 ||
                mapDesc.TaskSystem == 4)
            {
                RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_EVENT_AFTER_MONSTER_LOADED, onWaveChange);
                if(m_curWave == 0)
                {
                    m_curWave = 1;
                    // Both counts subtract one from the wave total, so with GetWaveMonsterCount 4
                    // the label reads wave 1/3.
                    m_wavePrompt.text = string.Format("第{0}/{1}波", m_curWave, RENNOTIA.CoreEntry.gGameMgr.GetWaveMonsterCount() - 1);
                }
                
                m_wavePrompt.gameObject.SetActive(true);
            }
        }
    }

    public void onWaveChange(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        int curWave = RENNOTIA.CoreEntry.gGameMgr.CurMonsterWaveSeq - 1;
        int totalWave = RENNOTIA.CoreEntry.gGameMgr.GetWaveMonsterCount() - 1;
        m_wavePrompt.text = string.Format("第{0}/{1}波", curWave, totalWave);
    }

    /// <summary>
    /// Starts at 0, so the first Update with a bound actor writes its HP unless that HP is exactly
    /// 0.
    /// </summary>
    private int lastHp;
    void Update()
    {
        if(m_actor!= null)
        {
            if(m_actor.curHp != lastHp)
            {
                m_sliderEx.CurValue = m_actor.curHp;
                lastHp = m_actor.curHp;
            }
        }
    }
}
