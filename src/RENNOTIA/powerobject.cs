/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
namespace RENNOTIA {
    public class PowerObject : MonoBehaviour {

    }
}
