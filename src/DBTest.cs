/*
 * A Unity component whose Start hook is empty and does nothing.
 */
using UnityEngine;

public class DBTest : MonoBehaviour
{
	private void Start()
	{
	}
}
