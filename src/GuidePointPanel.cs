/*
 * Points a guide arrow in one of four directions and places three mask edges around it. Init looks
 * up the arrow and its Up, Left and Right children, so it must run before SetDirect or SetRect.
 */
using UnityEngine;
using RENNOTIA;

public class GuidePointPanel : PanelBase
{
	Transform arrow;
	Transform up;
	Transform left;
	Transform right;		

	public override void Init()
	{
		base.Init();
		arrow = transform.FindChild("arrow");
		up = arrow.FindChild("mask/Up");
		left = arrow.FindChild("mask/Left");
		right = arrow.FindChild("mask/Right");
	}

	public void SetDirect(string dir)
	{
		// Each branch resets rotation to identity before turning, so repeated calls don't add up.
		// An unrecognised string leaves the arrow as it was.
		if (dir == "left")
		{
			arrow.localRotation = Quaternion.identity;
			arrow.Rotate(Vector3.back, -90);
		}
		else if (dir == "right")
		{
			arrow.localRotation = Quaternion.identity;
			arrow.Rotate(Vector3.back, 90);
		}
		else if (dir == "up")
		{
			arrow.localRotation = Quaternion.identity;
		}
		else if (dir == "down") 
		{
			arrow.localRotation = Quaternion.identity;
			arrow.Rotate(Vector3.back, 180);
		}
	}

	public void SetRect(int leftX, int rightX, int upY)
	{
		up.localPosition = new Vector3(0, upY, 0);
		left.localPosition = new Vector3(leftX, 0, 0);
		right.localPosition = new Vector3(rightX, 0, 0);
	}
}
