using UnityEngine;


/// <summary>
/// Only holds a widget reference set in the inspector.
/// </summary>
public class EffectOnWidget : MonoBehaviour
{
	public UIWidget m_inWidget;
	// Use this for initialization
	void Start ()
	{
	
	}	
}
