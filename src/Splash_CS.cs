/*
 * Sets 60 fps, keeps the screen awake, resets three saved preferences and loads the Game scene
 * after one second.
 */
using UnityEngine;

public class Splash_CS : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // LoadGame runs one second later, so the splash stays visible that long.
        Invoke("LoadGame", 1f);

        PlayerPrefs.SetInt ("toMenu", 0);
        PlayerPrefs.SetInt ("videoEndRemoveAds", 0);
        PlayerPrefs.SetFloat("lastInterstTime", 0f);

        PlayerPrefs.Save();
    }
    
    void LoadGame () {
        Application.LoadLevel ("Game");
    }

    // Update is called once per frame
    void Update () {
    
    }
}
