/*
 * GongGaoPanel downloads announcements as XML on Start and adds one GongGaoItem per element to its
 * grid. Each item gets its picPath, title and mainBody attributes, and only the first item starts
 * expanded. If the download fails, a single item with a failure title is added instead. Each item
 * shows only its title when collapsed and title plus body when its toggle is on, and resizes its
 * background to fit its label. The panel asks its grid to reposition on every OnGUI pass so the
 * layout follows those size changes.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class GongGaoItem : MonoBehaviour
{
    public RENNOTIA.GongGaoPanel m_GongGaoPanel;

    public UILabel m_LabelContext;

    public UISprite m_SpriteBackgound;

    public UIButton m_ButtonOpt;

    /// <summary>
    /// The expanded state, read by both OnValueChange and OnGUI.
    /// </summary>
    public UIToggle m_Toggle;
    public string m_PicPath;
    public string m_Title;
    public string m_MainBody;

	void Start()
	{
	}

	void Update()
	{
	}

    public void OnValueChange()
    {
        // When expanded, the label is the title, a blank line, then the body; when collapsed, it
        // is the title alone.
        if (m_Toggle.value)
        {
            m_LabelContext.text = m_Title + "\n\n" + m_MainBody;
        }
        else
        {
            m_LabelContext.text = m_Title;
        }
    }

    void OnGUI()
    {
        // The background height follows the label height plus 57; for example, a 120-pixel label
        // gives a height of 177.
        int iHeight = m_LabelContext.height;
        iHeight += 57;
        m_SpriteBackgound.SetDimensions(m_SpriteBackgound.width, iHeight);
        // The button is shown only while the item is collapsed.
        if (m_Toggle.value)
        {
            m_ButtonOpt.gameObject.SetActive(false);
        }
        else
        {
            m_ButtonOpt.gameObject.SetActive(true);
        }
    }
}

namespace RENNOTIA
{
    public class GongGaoContext
    {
        public string picPath;
        public string title;
        public string mainBody;
    }

    public class GongGaoPanel : PanelBase
    {
        public UIGridDynamic m_ContextGrid;

        void Awake()
        {
            
        }

        void Start()
        {
            StartCoroutine(LoadXML());
        }

		IEnumerator LoadXML()
		{ 
            // Announcements are fetched from the address in the client settings on each Start;
            // nothing is cached.
            string sPath = ClientSetting.Instance.GetStringValue("gonggaoUrl");
            WWW www = new WWW(sPath);
            yield return www;
            // On error, the item gets no body and its toggle is turned on, and the coroutine ends
            // without parsing anything.
            if (www.error != null)
            {
                GameObject obj = NGUITools.AddChild(m_ContextGrid.gameObject,
                    CoreEntry.gResLoader.Load(@"UI/Prefabs/GongGao/GongGaoItem", 0, string.Empty, true) as GameObject);
                obj.name = "GongGaoItem";
                GongGaoItem script = obj.GetComponent<GongGaoItem>();
                script.m_GongGaoPanel = this;
                script.m_Title = "公告加载失败.";
                script.m_Toggle.value = true;
                yield break;
            }
            XmlData xmldata = new XmlData();
            xmldata.OpenString(www.text);
            XmlNodeList nodeList = xmldata.ReadAll();
            int index = 0;
            foreach (XmlElement node in nodeList)
            {
                GongGaoContext data = new GongGaoContext();
                data.picPath = node.GetAttribute("picPath");
                data.title = node.GetAttribute("title");
                data.mainBody = node.GetAttribute("mainBody");

                GameObject obj = NGUITools.AddChild(m_ContextGrid.gameObject,
                        CoreEntry.gResLoader.Load(@"UI/Prefabs/GongGao/GongGaoItem", 0, string.Empty, true) as GameObject);
                obj.name = "GongGaoItem";

                GongGaoItem script = obj.GetComponent<GongGaoItem>();
                
                script.m_GongGaoPanel = this;
                script.m_PicPath = data.picPath;
                script.m_Title = data.title;
                script.m_MainBody = data.mainBody;

                // Only the first announcement starts expanded; the others keep their toggle's
                // default state.
                if (index == 0)
                {
                    script.m_Toggle.value = true;
                }
                index++;
            }
		}

        public override void Init()
        {
            base.Init();
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }

        public override void Hide(bool disable)
        {
            base.Hide(disable);
        }

        public void OnReturnButton()
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }

        public static void SetGongGao(string text)
        {
            // In a fight scene, the panel is shown through FrameManager only if a frame with that
            // name is registered. Outside a fight, the GongGaoPanel held by MainPanelMgr is shown.
            if (CoreEntry.InFightScene)
            {
                GameObject obj = null;
                if (FrameManager.FM.QueryFrameWithName(@"GongGao/GongGaoPanel", out obj))
                {
                    FrameManager.FM.ShowUIByName(@"GongGao/GongGaoPanel");
                }
            }
            else
            {
                GongGaoPanel panel = (GongGaoPanel)MainPanelMgr.Instance.GetPanel("GongGaoPanel");
                panel.Show(true);
            }
        }

        void OnGUI()
        {
            // The grid is repositioned on every OnGUI pass so it tracks items whose heights change
            // when they expand or collapse.
            m_ContextGrid.repositionNow = true;
        }
    }
}
