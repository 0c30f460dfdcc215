/*
 * Restores the soundtrack and sound-effect settings from saved preferences at start, syncs two UI
 * toggles and starts or stops the shared soundtrack. While effects are on, CheckSounds reschedules
 * itself through Invoke. On each run it plays a shot sound whose volume follows camera zoom, and
 * the delay gets shorter the more attacking ships are nearby. SetSoundtrack and SetSounds save
 * toggle changes, and planet sounds are forwarded to the second manager only while effects are
 * active.
 */
using UnityEngine;

public class SoundsManager_CS : MonoBehaviour 
{
	public AudioClip shotSound;
	public CameraManager_CS cameraManager;

	public SoundsManager_2_CS soundsManager2;

	public UIToggle soundtrackToggle;
	public UIToggle soundsToggle;
	
	bool soundsActive = true;
	
	// Use this for initialization
	void Start() 
	{
		int soundtrackOff = PlayerPrefs.GetInt("soundtrack");
		
		// A stored value above 0 means off. A toggle value of true also stands for off, matching
		// what SetSoundtrack and SetSounds write.
		if(soundtrackOff>0)
		{
			soundtrackToggle.value = true;
			StopSoundtrack();
		}
		else
		{
			soundtrackToggle.value = false;
			StartSoundtrack();
		}
		
		int soundsOff = PlayerPrefs.GetInt("sounds");
		
		if(soundsOff>0)
		{
			soundsActive = false;
			soundsToggle.value = true;
		}
		else
		{
			soundsToggle.value = false;
			soundsActive = true;
		}
		
		if(soundsActive)
		{
			NGUITools.soundVolume = 1f;
			// Starts the self-rescheduling shot-sound loop.
			Invoke("CheckSounds",0.5f);
		}
		else
		{
			NGUITools.soundVolume = 0f;
		}
	}
	
	void CheckSounds()
	{
		float newT = 0.5f;
		// At full zoom-out no shot is played and the next check waits the default 0.5 seconds.
		if(cameraManager.GetActualSize()<cameraManager.GetMaxSize())
		{
			// Counts attacking ships within a radius of 4 around this object, projected onto z =
			// 0.
			Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector3(transform.position.x, transform.position.y, 0), 4);
			
			int counter = 0;
			for(int i = 0; i < colliders.Length;i++)
			{
				SpaceShip_CS ss = colliders[i].GetComponent<SpaceShip_CS>();
				if(ss!=null)
				{
					if(ss.IsAttacking())
					{
						counter++;
					}
				}
			}
			
			if(counter>0)
			{
				float disP = cameraManager.GetActualSize() - cameraManager.GetMinSize();
				float disV = cameraManager.GetMaxSize() - cameraManager.GetMinSize();
				
				// Closer zoom gives louder shots. Example: min 2, max 10, actual 4 gives disP 2,
				// disV 8 and volume 0.75.
				float distF = 1f - (disP/disV);
				
				audio.volume = distF;
				audio.PlayOneShot(shotSound);
				
				if(counter<5)
				{
					newT = 0.4f;
				}
				else if(counter<10)
				{
					newT = 0.3f;
				}
				else
				{
					newT = 0.2f;
				}
			}
			
			// Adds up to ±30% jitter. For example, 0.4 becomes a value between 0.28 and 0.52.
			newT = newT + Random.Range(-newT*0.3f,newT*0.3f);
		}
		
		// The loop ends once effects are turned off, and SetSounds starts it again.
		if(soundsActive)
		{
			Invoke("CheckSounds",newT);
		}
	}
	
	void StartSoundtrack()
	{
		Soundtrack_CS.Instance.PlaySoundtrack();
	}
	
	void StopSoundtrack()
	{
		Soundtrack_CS.Instance.StopSoundtrack();
	}
	
	/// <summary>
	/// A val of true turns the soundtrack off and saves 1, which Start reads back.
	/// </summary>
	public void SetSoundtrack(bool val)
	{
		if(!val)
		{
			StartSoundtrack();
			
			PlayerPrefs.SetInt("soundtrack",0);
		}
		else
		{
			StopSoundtrack();
			
			PlayerPrefs.SetInt("soundtrack",1);
		}
		
		PlayerPrefs.Save();
	}
	
	public void SetSounds(bool val)
	{
		if(!val)
		{
			soundsActive = true;
			Invoke("CheckSounds",0.5f);
			NGUITools.soundVolume = 1f;
			
			PlayerPrefs.SetInt("sounds",0);
		}
		else
		{
			soundsActive = false;
			NGUITools.soundVolume = 0f;
			
			PlayerPrefs.SetInt("sounds",1);
		}
		
		PlayerPrefs.Save();
	}
	
	public void PlayPlanetConqueredSound()
	{
		if(soundsActive){
			soundsManager2.PlayPlanetConqueredSound();
		}
	}

	public void PlayPlanetLostSound()
	{
		if(soundsActive){
			soundsManager2.PlayPlanetLostSound();
		}
	}
}
