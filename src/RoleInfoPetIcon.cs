/*
 * An empty component with no fields or behaviour.
 */
using UnityEngine;
using RENNOTIA;

public class RoleInfoPetIcon : MonoBehaviour {
}
