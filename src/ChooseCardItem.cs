/*
 * Holds one recommended-lineup row: its sort position, two descriptions and three card icons.
 */
using UnityEngine;
using Configs;

public class ChooseCardItem : MonoBehaviour
{
	public int mSortId;
	public UILabel mDesc1;
	public UILabel mDesc2;
	public CCardItemIcon[] mCardItems;
}
