/*
 * An empty component type, used as the element type of WorldBossDailyhonorsPanel's item list.
 */
using UnityEngine;

public class WorldBossDilyHonorsItem : MonoBehaviour
{
}
