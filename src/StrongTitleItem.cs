/*
 * Holds the two labels that StrongPanel sets to each title's name.
 */
using Configs;
using Extension;
using UnityEngine;

public class StrongTitleItem : MonoBehaviour
{
    public UILabel m_TitleName;
    public UILabel m_TitleNameTop;
	public StrongTitleItem()
	{
	}
}
