using Configs;
using UnityEngine;


namespace RENNOTIA
{
	/// <summary>
	/// Start and Update are empty, so this component does nothing.
	/// </summary>
	public class BuffMgr : MonoBehaviour {

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
	}
}
