/*
 * Shows one stage button on a conquest chapter map. SetMapDesc sets the stage name and picks a
 * colour or grey icon atlas by comparing the stage's chapter and index with the player's progress.
 * It also lights only the current stage. A click passes the stage index on to the owning chapter
 * item.
 */
using UnityEngine;
using Extension;
using Configs;
using RENNOTIA;

public class ConquerStageItem : MonoBehaviour
{
    public UILabel m_StageName;
    public UISprite m_StageIcon;
    public GameObject m_StageLight;

    private int m_StageIndex;
    /// <summary>
    /// Owning chapter item. It must be set before SetMapDesc, which reads its chapter ID.
    /// </summary>
    private ConquerChapterItem m_Parent;

    public int StageIndex
    {
        get { return m_StageIndex; }
        set { m_StageIndex = value; }
    }
    public ConquerChapterItem ChapterItem
    {
        get { return m_Parent; }
        set { m_Parent = value; }
    }
    public void SetMapDesc(MapDesc map)
    {
        m_StageName.text = map.name;

        bool isComplete = false;
        if (m_Parent.ChapterID > ConquerChapterPanel.m_ChapterID)
        {
            isComplete = false;
        }
        else if (m_Parent.ChapterID == ConquerChapterPanel.m_ChapterID)
        {
            // Stages up to and including the current one count as complete, so the current stage
            // keeps its colour icon.
            isComplete = (m_StageIndex <= ConquerChapterPanel.m_StageIndex);
        }
        else
        {
            isComplete = true;
        }
        
        UISpriteAnimation ua = m_StageIcon.GetComponent<UISpriteAnimation>();
        // The sprite animation is paused while the atlas changes, then restarts from sprite 0.
        ua.enabled = false;
        SetIconAtlas(isComplete ? map.mapPicture : (map.mapPicture + "_hui"));

        m_StageIcon.spriteName = "0";
        ua.enabled = true;
        if (m_Parent.ChapterID == ConquerChapterPanel.m_ChapterID && m_StageIndex == ConquerChapterPanel.m_StageIndex)
        {
            m_StageLight.transform.SetActiveEx(true);
        }
        else
        {
            m_StageLight.transform.SetActiveEx(false);
        }
    }

    private void SetIconAtlas(string atlasName)
    {
        GameObject go = CoreEntry.gResLoader.LoadResource("UI/Atlas/StagePanel/stageIcon/" + atlasName) as GameObject;
        if (go != null)
        {
            m_StageIcon.atlas = go.GetComponent<UIAtlas>();
        }
        else if (atlasName.EndsWith("_hui"))
        {
            go = CoreEntry.gResLoader.LoadResource("UI/Atlas/StagePanel/stageIcon/" + atlasName.Substring(0, atlasName.Length - 4)) as GameObject;
            m_StageIcon.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
            if (go != null)
            {
                m_StageIcon.atlas = go.GetComponent<UIAtlas>();
            }
        }

    }
	
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickStage;
    }
    private void OnClickStage(GameObject obj)
    {
        if (m_Parent != null)
            m_Parent.OnClickStage(m_StageIndex);
    }
}
