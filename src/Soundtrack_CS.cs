/*
 * Keeps one soundtrack player alive across scene loads. A later duplicate passes its clip and
 * volume to the survivor, which restarts only if the clip differs, and then the duplicate destroys
 * itself.
 */
using UnityEngine;

public class Soundtrack_CS : MonoBehaviour {


	private static Soundtrack_CS instance = null;
	
	public static Soundtrack_CS Instance 
	{
		get 
		{
			return instance;
		}
	}
	
	void Awake() 
	{
		if ((instance != null) && (instance != this)) {
			if(instance.audio.clip != audio.clip){
				instance.audio.clip = audio.clip;
				instance.audio.volume = audio.volume;
				instance.audio.Play();
			}
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	             
	public void PlaySoundtrack()
	{
		// Skips Play while already playing, so the track does not restart.
		if(!audio.isPlaying)
		{
			audio.Play();
		}
	}
	
	public void StopSoundtrack()
	{
		audio.Stop();
	}
}
