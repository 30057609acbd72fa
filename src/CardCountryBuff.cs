using UnityEngine;

/// <summary>
/// Country bonus sub panel of the card info screens, opened and closed by its button.
/// </summary>
public class CardCountryBuff : MonoBehaviour
{
}
