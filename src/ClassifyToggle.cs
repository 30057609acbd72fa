/*
 * Forwards clicks on this object to m_BagFrameImpl.OnClassifyToggleClick from Start, so
 * m_BagFrameImpl must be assigned by then.
 */
using UnityEngine;
using RENNOTIA;

public class ClassifyToggle : MonoBehaviour {

    public UILabel m_LabelTag;

    public ITEMTYPE m_Type;

    public BagFrameImpl m_BagFrameImpl;
  
	
	void Start () 
    {
        UIEventListener.Get(gameObject).onClick = m_BagFrameImpl.OnClassifyToggleClick;
        
	}
	

	void Update () 
    {
       
	}
}
