using UnityEngine;

/// <summary>
/// Job detail sub panel of the card info screens, opened and closed by its button.
/// </summary>
public class CardDetailInfo : MonoBehaviour
{
}
