/*
 * Scales the UISprite on this object by comparing a design aspect ratio with the screen's. With
 * Outer, the sprite is enlarged by the ratio of the two aspects plus a small margin. With Inner,
 * the scale stays 1.
 */
using UnityEngine;

public class ScreenSizeAdapter : MonoBehaviour {
	
	public int aspectRatioHeight;
	public int aspectRatioWidth;
	public Style style;
	public enum Style
	{
		Inner,
		Outer
	}

	UISprite mSprite;
	bool mStarted;
	
	//自动调整背景大小
	bool runOnlyOnce = true;

	void Awake()
	{
		mSprite = GetComponent<UISprite>();
		UICamera.onScreenResize += ScreenSizeChanged;
	}

	void OnDestroy()
	{
		UICamera.onScreenResize -= ScreenSizeChanged;
	}

	void Start()
	{
		Update();
		mStarted = true;
	}
	
	void ScreenSizeChanged()
	{
		if (mStarted && runOnlyOnce) Update();
	}

	void Update()
	{
		float rw = aspectRatioWidth * 1.0f / aspectRatioHeight;
		float rh = Screen.width * 1.0f / Screen.height;
		float scale = 1.0f;
		if(style == ScreenSizeAdapter.Style.Outer)
		{
			if(rw <= rh)
			{
				// The larger aspect is divided by the smaller. A 16:9 design (1.78) on a 4:3
				// screen (1.33) gives about 1.33.
				scale = rh * 1.0f / rw;
			}
			else
			{
				scale = rw * 1.0f / rh;
			}
            //把图片大小修正一下，确保没有边缘
            scale += 4.0f / Screen.height;
		}
		
		mSprite.transform.localScale = new Vector3(scale,scale, 1);
		// In play mode the component disables itself after the first pass. Screen resizes still
		// reach Update through ScreenSizeChanged once Start has run.
		if (runOnlyOnce && Application.isPlaying)
        {
            this.enabled = false;
        } 
	}
}
