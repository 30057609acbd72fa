using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

/// <summary>
/// Opens the game's screens by name. A screen is registered with its prefab path (RegPanel),
/// loaded through the game's resource loader the first time it is asked for, created under the UI
/// root and kept. One panel is current at a time; the panels shown before it are kept on a stack
/// so ReturnPrePanel can go back. Dialogs are screens shown over the current panel.
/// </summary>
public class PanelManager : MonoBehaviour
{
    private Dictionary<string, string> m_panelPaths = new Dictionary<string, string>();
    private Dictionary<string, PanelBase> m_panels = new Dictionary<string, PanelBase>();
    private List<string> m_shownDialogs = new List<string>();
    private Stack<string> m_panelNameStack = new Stack<string>();
    private string m_curPanelName;
    private GameObject m_uiRoot;
    private GameObject m_uiRoot3d;
    private Camera m_camera;

    /// <summary>Names of the panels shown before the current one, the latest on top.</summary>
    public Stack<string> PanelNameStack
    {
        get { return m_panelNameStack; }
    }

    /// <summary>The current panel's name; empty before the first ShowPanel (its callers compare it with Equals).</summary>
    public string CurPanelName
    {
        get { return m_curPanelName ?? string.Empty; }
    }

    /// <summary>Parent of every screen ("UIRoot"); found in the scene, or made by Init.</summary>
    public GameObject UIRoot
    {
        get { return m_uiRoot; }
    }

    /// <summary>Parent of the 3D models that screens show ("UIRoot3D").</summary>
    public GameObject UIRoot3d
    {
        get { return m_uiRoot3d; }
    }

    /// <summary>The camera that draws the screens.</summary>
    public new Camera camera
    {
        get { return m_camera; }
    }

    /// <summary>
    /// Finds the scene's UI roots and UI camera by name ("UIRoot", its "Camera" child, "UIRoot3D"),
    /// making the ones that are missing. The screens' root and camera are kept across scene loads;
    /// the 3D root is the scene's own, with the scene's stages under it (the role screen's).
    /// </summary>
    public virtual void Init()
    {
        if (m_uiRoot == null)
        {
            m_uiRoot = GameObject.Find("UIRoot");
            if (m_uiRoot == null)
            {
                m_uiRoot = new GameObject("UIRoot");
            }
            // The screens' root is NGUI's root (screens look it up by type, e.g. to put an effect under it).
            if (m_uiRoot.GetComponent<UIRoot>() == null)
            {
                m_uiRoot.AddComponent<UIRoot>();
            }
            UnityEngine.Object.DontDestroyOnLoad(m_uiRoot);
        }
        if (m_camera == null)
        {
            Transform camTrans = m_uiRoot.transform.FindChild("Camera");
            if (camTrans == null)
            {
                GameObject camObj = new GameObject("Camera");
                camObj.transform.parent = m_uiRoot.transform;
                camTrans = camObj.transform;
            }
            m_camera = camTrans.GetComponent<Camera>();
            if (m_camera == null)
            {
                m_camera = camTrans.gameObject.AddComponent<Camera>();
            }
        }
        if (m_uiRoot3d == null)
        {
            m_uiRoot3d = GameObject.Find("UIRoot3D");
            if (m_uiRoot3d == null)
            {
                m_uiRoot3d = new GameObject("UIRoot3D");
            }
        }
    }

    /// <summary>
    /// Hides the current panel and leaves it to the scene now loaded, which takes it when it
    /// unloads; the manager forgets it. A screen that waits on an event past the scene load still
    /// hears it (the login screen's GE_LOGINGAME, sent while the role screen shows).
    /// </summary>
    public void LeaveCurPanelToScene()
    {
        PanelBase cur = getCurPanelObj();
        if (cur != null)
        {
            m_panels.Remove(m_curPanelName);
            cur.gameObject.SetActive(false);
            cur.transform.parent = null;
        }
        m_curPanelName = null;
    }

    /// <summary>
    /// Destroys every loaded screen and forgets the current panel and the history; the registrations
    /// stay (a fight's scene, whose load releases the screens, shows the wait and tips dialogs).
    /// A screen still shown is hidden (made inactive) first, so what its Show set up (its
    /// listeners) goes and its waits stop (the main screen's entry, released by the city's load again).
    /// </summary>
    public void Release()
    {
        foreach (PanelBase panel in new List<PanelBase>(m_panels.Values))
        {
            if (panel != null)
            {
                if (panel.IsShown)
                {
                    panel.Hide();
                }
                UnityEngine.Object.Destroy(panel.gameObject);
            }
        }
        m_panels.Clear();
        m_shownDialogs.Clear();
        m_panelNameStack.Clear();
        m_curPanelName = null;
    }

    /// <summary>
    /// Registers a screen: name is what ShowPanel and ShowDialog take, path the prefab to load.
    /// </summary>
    public void RegPanel(string path, string name)
    {
        m_panelPaths[name] = path;
    }

    public bool isLoadedPanel(string name)
    {
        PanelBase panel;
        return name != null && m_panels.TryGetValue(name, out panel) && panel != null;
    }

    /// <summary>
    /// The screen's instance, loaded and created (hidden) if it is not yet; null for a name that is
    /// not registered or whose prefab is missing or carries no PanelBase.
    /// </summary>
    public PanelBase GetPanelInstance(string name)
    {
        bool created;
        PanelBase panel = LoadPanel(name, out created);
        if (created)
        {
            panel.Hide(true);
        }
        return panel;
    }

    /// <summary>
    /// The loaded instance, or a new one: the prefab is loaded through the game's loader and
    /// created under the UI root (its Awake and OnEnable run then, once), then named, bound to this
    /// manager and initialised.
    /// </summary>
    private PanelBase LoadPanel(string name, out bool created)
    {
        created = false;
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        PanelBase panel;
        if (m_panels.TryGetValue(name, out panel) && panel != null)
        {
            return panel;
        }
        string path;
        if (!m_panelPaths.TryGetValue(name, out path))
        {
            LogMgr.UnityError("PanelManager: panel not registered: " + name);
            return null;
        }
        if (m_uiRoot == null)
        {
            Init();
        }
        GameObject prefab = CoreEntry.gResLoader.Load(path, typeof(GameObject), 0, string.Empty) as GameObject;
        if (prefab == null)
        {
            LogMgr.UnityError("PanelManager: can not load panel " + name + " from " + path);
            return null;
        }
        // The copy wakes once it knows its name and manager: screens reach the manager in Awake.
        bool active = prefab.activeSelf;
        prefab.SetActive(false);
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        prefab.SetActive(active);
        go.name = prefab.name;
        go.transform.parent = m_uiRoot.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        panel = go.GetComponent<PanelBase>();
        if (panel == null)
        {
            LogMgr.UnityError("PanelManager: no PanelBase on " + path);
            UnityEngine.Object.Destroy(go);
            return null;
        }
        panel.PanelName = name;
        panel.PanelMgr = this;
        m_panels[name] = panel;
        go.SetActive(active);
        panel.Init();
        created = true;
        return panel;
    }

    /// <summary>The screen's instance, as GetPanelInstance.</summary>
    public PanelBase GetPanel(string name)
    {
        return GetPanelInstance(name);
    }

    public PanelBase getCurPanelObj()
    {
        PanelBase panel;
        if (m_curPanelName != null && m_panels.TryGetValue(m_curPanelName, out panel))
        {
            return panel;
        }
        return null;
    }

    /// <summary>The panel ReturnPrePanel would go back to; null when there is none.</summary>
    public string GetPrePanelName()
    {
        return m_panelNameStack.Count > 0 ? m_panelNameStack.Peek() : null;
    }

    /// <summary>
    /// Makes the named panel the current one: the previous panel is hidden and put on the history
    /// stack, the new one is shown, then callBack runs. Showing the current panel again only shows
    /// it. Returns null, and changes nothing, when the panel can not be loaded.
    /// </summary>
    public PanelBase ShowPanel(string name, bool mbPlayEffect = true, Action callBack = null)
    {
        return ShowPanelImpl(name, true, callBack);
    }

    /// <summary>
    /// Goes back to the panel shown before the current one; false when there is none.
    /// </summary>
    public bool ReturnPrePanel(bool mbPlayEffect = true)
    {
        while (m_panelNameStack.Count > 0)
        {
            string name = m_panelNameStack.Pop();
            if (ShowPanelImpl(name, false, null) != null)
            {
                return true;
            }
        }
        return false;
    }

    private PanelBase ShowPanelImpl(string name, bool keepHistory, Action callBack)
    {
        bool created;
        PanelBase panel = LoadPanel(name, out created);
        if (panel == null)
        {
            return null;
        }
        PanelBase cur = getCurPanelObj();
        if (cur != null && cur != panel)
        {
            cur.Hide(true);
            if (keepHistory)
            {
                m_panelNameStack.Push(m_curPanelName);
            }
        }
        m_curPanelName = name;
        panel.Show(true);
        if (callBack != null)
        {
            callBack();
        }
        return panel;
    }

    /// <summary>
    /// Shows the named screen over the current panel; a depth other than 0 sets its depth. The
    /// flag asks for the opening tween (PanelBase.IsTweenOpen).
    /// </summary>
    public PanelBase ShowDialog(string name, bool isTweenOpen = false, int depth = 0)
    {
        bool created;
        PanelBase dialog = LoadPanel(name, out created);
        if (dialog == null)
        {
            return null;
        }
        dialog.IsTweenOpen = isTweenOpen;
        if (depth != 0)
        {
            dialog.Depth = depth;
        }
        if (!m_shownDialogs.Contains(name))
        {
            m_shownDialogs.Add(name);
        }
        dialog.Show(true);
        return dialog;
    }

    /// <summary>
    /// Hides a shown dialog; with disable its object is also switched off. A name that is not
    /// loaded is ignored.
    /// </summary>
    public void HideDialog(string name, bool disable = true)
    {
        PanelBase dialog;
        if (name == null || !m_panels.TryGetValue(name, out dialog) || dialog == null)
        {
            return;
        }
        m_shownDialogs.Remove(name);
        dialog.Hide(disable);
    }

    public void HideAllDialog()
    {
        foreach (string name in m_shownDialogs.ToArray())
        {
            HideDialog(name, true);
        }
    }

    /// <summary>
    /// Whether a dialog is open over the current panel: one shown, not hidden since (Hide) and still active (a dialog
    /// that switched itself off is not), the top bar aside (a panel that has one shows it with itself, as its own part).
    /// </summary>
    public bool HasDialog()
    {
        foreach (string name in m_shownDialogs)
        {
            PanelBase dialog;
            if (m_panels.TryGetValue(name, out dialog) && dialog != null && dialog.IsShown && dialog.gameObject.activeSelf && !(dialog is CommonTopBar))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>The dialog if it is shown now, else null.</summary>
    public PanelBase GetDialog(string name)
    {
        PanelBase dialog;
        if (name != null && m_shownDialogs.Contains(name) && m_panels.TryGetValue(name, out dialog))
        {
            return dialog;
        }
        return null;
    }
}
