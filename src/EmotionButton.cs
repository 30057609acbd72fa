/*
 * Holds an emotion id and, when NGUI reports a click, passes that id to the single callback
 * registered last.
 */
using UnityEngine;

public class EmotionButton : MonoBehaviour {

	public delegate void ItemOnClickDelegate(int id);
	private ItemOnClickDelegate mItemOnClick;

	//id: 1 - 60
	public int id;
	
	protected virtual void OnClick()
	{
		mItemOnClick(id);
	} 

	public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
	{
		mItemOnClick = itemOnClick;
	}
}
