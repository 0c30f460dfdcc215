using UnityEngine;

public class PlayerData_CS : MonoBehaviour {

    public int attack = 1;

    public int health = 1;

	public int speed = 1;

	// Use this for initialization
	void Start () {
		// Start overwrites any Inspector values, so every stat always begins at 1.
		attack = 1;
		health = 1;
		speed = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
