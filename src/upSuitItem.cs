/*
 * Holds inspector references for one upgrade-suit entry: icon, quality frame, name, a slider with
 * its label, and an index.
 */
using UnityEngine;

public class upSuitItem : MonoBehaviour
{
	public UISprite	mIcon;
	public UISprite mQuality;
	public UILabel mName;
	public UISlider mSlider;
	public UILabel mSliderLabel;
	public int mIndex;

	// Use this for initialization
	void Awake()
	{

	}
}
