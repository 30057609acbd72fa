using UnityEngine;
namespace RENNOTIA{
	/// <summary>
	/// As soon as this object starts, the camera switches to the boss circling procedure.
	/// </summary>
	public class BossCameraTrigger : MonoBehaviour {
		// Use this for initialization
		void Start () {
			CameraBossProcedure.ChangeToCameraCircleProcedure();
		}
	}
}
