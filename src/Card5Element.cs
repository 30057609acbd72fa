using UnityEngine;
using RENNOTIA;

/// <summary>
/// Five-elements sub panel of the card info screens; the screen hands it the card it shows
/// before opening it.
/// </summary>
public class Card5Element : MonoBehaviour
{
    public PlayerAttr cardAttr;
}
