/*
 * One star slot showing a lit or dark sprite and its bonus text, plus a lighting effect created on
 * first use and replayed each time playLightEffect runs.
 */
using UnityEngine;

public class ZhuZhanStar : MonoBehaviour {
    public UILabel m_desc;
    public UISprite m_star;
    public bool m_lightStart;
    private GameObject m_lightEffectObj;

    private string lightEffectPath = "Effect/ui/hetijimingcheng/uf_dianliang";

    public bool LightStar
    {
        get
        {
            return m_lightStart;
        }
        // Setting the flag also swaps the sprite, so the lit state passed to init and the picture
        // always change together.
        set
        {
            m_lightStart = value;
            if (m_lightStart)
            {
                m_star.spriteName = "start1";
            }
            else
            {
                m_star.spriteName = "start2";
            }
        }
    }


    
    public void init(bool nLight, string desc)
    {
        LightStar = nLight;
        m_desc.text = desc;
    }
	void Start () {
	
	}

    public void playLightEffect()
    {
        // Placed on the star through a temporary parent, then moved under the star's parent,
        // keeping its world position.
        if (m_lightEffectObj == null)
        {
            Object objResource = RENNOTIA.CoreEntry.gResLoader.Load(lightEffectPath, 0, string.Empty, true);
            m_lightEffectObj = Object.Instantiate(objResource) as GameObject;
            m_lightEffectObj.transform.parent = m_star.transform as Transform;
            m_lightEffectObj.transform.localPosition = Vector3.zero;
            m_lightEffectObj.transform.localScale = Vector3.one;

            m_lightEffectObj.transform.parent = m_star.transform.parent as Transform;
        }
        m_lightEffectObj.SetActive(false);
        m_lightEffectObj.SetActive(true);
    }

    void OnDisable()
    {
        if (m_lightEffectObj != null)
        {
            m_lightEffectObj.SetActive(false);
        }
    }
}
