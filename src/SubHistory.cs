/*
 * Empty component with no members; it only marks a GameObject.
 */
using UnityEngine;

public class SubHistory : MonoBehaviour
{
}
