using UnityEngine;

public class SpaceShipBullet_CS : MonoBehaviour {

	public SpriteRenderer  bullet;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fire and Stop are empty, so calling them has no effect.
	/// </summary>
	public void Fire()
	{
	}

	public void Stop()
	{
	}
}
