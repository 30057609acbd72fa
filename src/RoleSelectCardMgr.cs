/*
 * A lazily created singleton that holds the selected first pet id and answers GE_SELECTFIRSTCARD.
 * When the main role's sex is 0 or 1, it sends the LoginCard config entry at that index as the
 * chosen first card.
 */
using UnityEngine;
using Configs;
using RENNOTIA;
public class RoleSelectCardMgr {    
    static RoleSelectCardMgr sInstance;

    public static  RoleSelectCardMgr Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new RoleSelectCardMgr();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Read and written through RoleWndMgr.m_SelectFirstPetId.
    /// </summary>
    public  int  m_SelectFirstPetId = 1; // 1 2 3 4

    public void RegisterSelectCardMsg()
    {
        // Removing before adding keeps a single registration however often this is called.
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_SELECTFIRSTCARD, new RENNOTIA.EventMgr.EventFunction(onEventSelectFirstCard));
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_SELECTFIRSTCARD, new RENNOTIA.EventMgr.EventFunction(onEventSelectFirstCard));
       
    }

    public void  onEventSelectFirstCard(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        
        Configs.GlobalConfigure globalconfig = CsvMgr.GetGlobalConfig();

		if (RENNOTIA.MainRole.Instance.sex>=0 && RENNOTIA.MainRole.Instance.sex <= 1)
        RENNOTIA.NetLogicGame.Instance.sendSelectFirstCard((ushort)globalconfig.LoginCard[RENNOTIA.MainRole.Instance.sex]);
    }

    }
