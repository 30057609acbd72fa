/*
 * Starts the analytics SDK with an app key and a channel name when the scene starts, then draws
 * two buttons that report a level start and a level finish.
 */
using UnityEngine;
using Umeng;

public class Example : MonoBehaviour {
    void Start(){
        Umeng.Analytics.StartWithAppKeyAndChannelId ("app key", "App Store");
        //for Unity3d editor logcat output
        Umeng.Analytics.SetLogEnabled (true);
    }

    void OnGUI () {
        if(GUI.Button(new Rect(150, 100, 500, 100), "StartLevel")){
            GA.StartLevel("your level name");
        }

        if(GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel")){
            GA.FinishLevel("your level name");
        }
    }
}
