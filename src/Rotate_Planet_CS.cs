using UnityEngine;

public class Rotate_Planet_CS : MonoBehaviour {

	/// <summary>
	/// Public, so the rotation vector is set per planet in the Inspector.
	/// </summary>
	public Vector3 planetRotation;
	private Transform _cacheTransform;

	// Use this for initialization
	void Start () {
		_cacheTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// planetRotation is in degrees per second.
		_cacheTransform.Rotate(planetRotation * Time.deltaTime);
	}
}
