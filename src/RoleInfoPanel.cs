/*
 * Holds inspector references to a role info panel's labels and buttons; it has no behaviour of its
 * own.
 */
using UnityEngine;
using RENNOTIA;

public class RoleInfoPanel : MonoBehaviour {

    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel RankLabel;
    public UILabel ForceLabel;
    public UILabel VipLabel;
    public GameObject AddFriendBtn;
    public GameObject AtkBtn;
}
