/*
 * Holds a preview row's sort position, two description labels, a grid and a sprite.
 */
using UnityEngine;
using RENNOTIA;
public class PreviewCardItem : MonoBehaviour
{
	public int mSortId;
    public UILabel mDesc1;
    public UILabel mDesc2;
    public UIGrid mGrid;
    public UISprite mWidget;
}
