/*
 * Shows a tip label with an arrow that is moved and turned toward one side, plus three mask edges
 * placed by SetRect. Init passes the "content" name to AddSubObject so that SetContent can later
 * fetch the same UILabel through FindSubObject. Init also caches the arrow and mask transforms, so
 * it must run before the other methods.
 */
using UnityEngine;
using RENNOTIA;

public class GuideTipsPanel : PanelBase
{
	const string mLabel = "content";

	Transform arrow;
	Transform up;
	Transform left;
	Transform right;		

	public override void Init()
	{
		base.Init();
		arrow = transform.FindChild("arrow");
		this.AddSubObject<UILabel>(mLabel);
		up = arrow.FindChild("mask/Up");
		left = arrow.FindChild("mask/Left");
		right = arrow.FindChild("mask/Right");
	}

	public void SetContent(string content)
	{
		UILabel label = this.FindSubObject<UILabel>(mLabel);
		label.text = content;
	}

	public void SetDirect(string dir)
	{
		// Offsets are fixed: 100 units sideways for left and right, and 80 vertically for up and
		// down. Rotation is reset to identity first so turns don't accumulate, and any other
		// string changes nothing.
		if (dir == "left")
		{
			
			arrow.localPosition = new Vector3(-100, 0 ,0);
			arrow.localRotation = Quaternion.identity;
			arrow.Rotate(Vector3.back, -90);
		}
		else if (dir == "right")
		{
			arrow.localPosition = new Vector3(100, 0, 0);
			arrow.localRotation = Quaternion.identity;
			arrow.Rotate(Vector3.back, 90);
		}
		else if (dir == "up")
		{
			arrow.localPosition = new Vector3(0, 80, 0);
			arrow.localRotation = Quaternion.identity;
		}
		else if (dir == "down") 
		{
			arrow.localPosition = new Vector3(0, -80, 0);
			arrow.localRotation = Quaternion.identity;
			arrow.Rotate(Vector3.back, 180);
		}
	}

	/// <summary>
	/// Each edge moves along one axis only, and its other coordinates are set to zero.
	/// </summary>
	public void SetRect(int leftX, int rightX, int upY)
	{
		up.localPosition = new Vector3(0, upY, 0);
		left.localPosition = new Vector3(leftX, 0, 0);
		right.localPosition = new Vector3(rightX, 0, 0);
	}
}
