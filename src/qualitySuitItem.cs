/*
 * Holds inspector references for one quality-suit entry: icon, quality frame, name, quality label
 * and an index.
 */
using UnityEngine;

public class qualitySuitItem : MonoBehaviour
{
	public UISprite	mIcon;
	public UISprite mQuality;
	public UILabel mName;
	public UILabel mQualityLabel;
	public int mIndex;

	// Use this for initialization
	void Awake()
	{

	}
}
