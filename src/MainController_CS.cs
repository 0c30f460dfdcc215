using UnityEngine;

public class MainController_CS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Caps the frame rate for the whole application, not just this scene.
		Application.targetFrameRate = 40;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartNewGame () {
	
		Application.LoadLevel ("Game");
	
	}
	
}
