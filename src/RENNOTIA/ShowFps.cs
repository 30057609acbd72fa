/*
 * While `LogMgr.GMSwitch` is on, counts frames in `Update` and recomputes frames per second every
 * `f_UpdateInterval` seconds. `OnGUI` draws the result as a blue label a quarter of the way across
 * the screen.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class ShowFps : MonoBehaviour {
        public float f_UpdateInterval = 0.5f;	

        private float f_LastInterval;
        private int i_Frames = 0;
        private float f_Fps = 0f;
	
	    // Use this for initialization
	    void Start () {
            f_LastInterval = Time.realtimeSinceStartup;
            i_Frames = 0;
	    }

        void OnGUI()
        {
            if (!LogMgr.GMSwitch)
                return;
            GUIStyle bb = new GUIStyle();
            bb.normal.background = null;    //这是设置背景填充的
            bb.normal.textColor = new Color(0.0f, 0.0f, 1.0f);   //设置字体颜色的
            bb.fontSize = 40;       //当然，这是字体大小
            GUI.Label(new Rect(Screen.width/4, 20, 200, 200), "FPS:" + f_Fps.ToString("f1"), bb);   //显示内容 
        }
	    // Update is called once per frame
	    void Update () {
            if (!LogMgr.GMSwitch)
                return;
            ++i_Frames;

            // `realtimeSinceStartup` ignores `Time.timeScale`, so the reading stays valid when the
            // game is paused or slowed.
            if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
            {
                // Example: 30 frames over 0.5 seconds gives 60.
                f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
                i_Frames = 0;
                f_LastInterval = Time.realtimeSinceStartup;
            }
	    }
    }
}
