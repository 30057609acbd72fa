/*
 * Base class for card sub-panels: it holds the selected card and declares virtual hooks for
 * subclasses to override. Only SetRenderActive has a body, which toggles rendering of this
 * object's transform through CommonTools.
 */
using RENNOTIA;
using UnityEngine;

public class CUPanelBase : MonoBehaviour {

    /// <summary>
    /// Protected, so subclasses read it directly as well as through CardAttr.
    /// </summary>
    protected PlayerAttr cardAttr;
    public PlayerAttr CardAttr {
        get { return cardAttr; }
        set { cardAttr = value; }
    }

	void Start () {
	}

    public virtual void Hide(bool disable) {

    }

    public virtual void Show(bool disable) {
    }

    public virtual void SetRenderActive(bool active) {
        CommonTools.SetRenderActive(transform, active);
    }

	public virtual void OnRefreshData(BaseAttr attr) {
	}

    public virtual void OnRefreshSkill(Configs.SkillDesc skill) {
	}
}
