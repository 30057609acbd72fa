/*
 * Holds a ChooseCard record's id and the two labels that show its title on a tab.
 */
using UnityEngine;
using Configs;

public class CCardTileItem : MonoBehaviour
{
	public int mId;
	public UILabel mBackgroundLabel;
	public UILabel mCheckLabel;
}
