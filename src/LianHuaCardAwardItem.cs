/*
 * Holds an icon, a quality sprite, a count label and an index, with no behavior of its own.
 */
using RENNOTIA;
using UnityEngine;

public class LianHuaCardAwardItem : MonoBehaviour
{
    public UISprite mIcon = null;
    public UISprite mQuality = null;
    public UILabel mNumber = null;
    public int index = 0;
}
