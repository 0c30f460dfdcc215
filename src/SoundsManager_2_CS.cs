using UnityEngine;

public class SoundsManager_2_CS : MonoBehaviour 
{
	public AudioClip planetConqueredSound;
	public AudioClip planetLostSound;
	
	// Use this for initialization
	void Start() 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
	
	}

	public void PlayPlanetConqueredSound()
	{
		// PlayOneShot lets this clip overlap another already playing on the same AudioSource.
		audio.PlayOneShot(planetConqueredSound);
	}

	public void PlayPlanetLostSound()
	{
		audio.PlayOneShot(planetLostSound);
	}
}
