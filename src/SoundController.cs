/*
 * Single persistent audio player shared across scenes. The first instance is kept with
 * DontDestroyOnLoad and stored in instance; any later copy, such as one in a reloaded scene,
 * destroys itself. Effects use PlayOneShot and follow the sound setting, so they overlap without
 * changing the clip. Music, level-complete and game-over clips replace the AudioSource clip and
 * follow the music setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour 
{
	public AudioClip menu_music_clip;
	public AudioClip ingame_music_clip;
	
	/// Btn Sound
	public AudioClip btn_sound_clip;
	
	public AudioClip level_complete;
	public AudioClip game_over;
	public AudioClip greenRing;
	public AudioClip carCrash;
	
	public AudioClip starsCollect;

	public AudioClip[] GreetingSoundsList;
	
	public AudioClip[] CrashSoundsList;

	public AudioClip[] TrafficSoundsList;


	/// <summary>
	/// Static, so once the first instance has registered it stays true for the rest of the session.
	/// </summary>
	static bool objCreated = false;
	public static SoundController instance = null;
	
	
	void Awake()
	{
		if (!objCreated)
		{
			instance = GetComponent<SoundController>();
			DontDestroyOnLoad(this.gameObject);
			objCreated = true;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Plays the greeting at index, or a random one for -1.
	/// </summary>
	public void GreetingSound(int index = -1)
	{
		if(Constants.isSoundOn() == true)
		{
			if(index == -1)
			{
				// Random.Range with ints excludes the maximum, giving an index from 0 to Length -
				// 1.
				index = Random.Range(0, GreetingSoundsList.Length);
			}
			this.GetComponent<AudioSource>().PlayOneShot(GreetingSoundsList[index],1f);
		}
	}
	public void CrashSound()
	{
		if(Constants.isSoundOn() == true)
		{
			this.GetComponent<AudioSource>().PlayOneShot(CrashSoundsList[Random.Range(0, CrashSoundsList.Length)],1f);
		}
	}

	public void TrafficSound()
	{
		if(Constants.isSoundOn() == true)
		{
			this.GetComponent<AudioSource>().PlayOneShot(TrafficSoundsList[Random.Range(0, TrafficSoundsList.Length)],1f);
		}
	}
	
	public void MenuMusicPlay()
	{
		if(Constants.isMusicOn() == true)
		{
			this.gameObject.GetComponent<AudioSource>().clip = menu_music_clip;
			
			this.GetComponent<AudioSource>().Play();
			print("menu music");
		}
	}
	
	public void IngameMusicPlay()
	{
		if(Constants.isMusicOn() == true)
		{
			this.gameObject.GetComponent<AudioSource>().clip = ingame_music_clip;
			
			this.GetComponent<AudioSource>().Play();
		} 
	}
	
	public void StopMusicCheck()
	{
		// Restarts the menu music from the beginning when music is enabled; otherwise it stops the
		// AudioSource.
		if(Constants.isMusicOn() == true)
		{
			MenuMusicPlay();
		}
		else
		{
			GetComponent<AudioSource>().Stop();
		} 
	}
	
	
	public void ButtonSoundPlay()
	{
			if(Constants.isSoundOn() == true)
			{	
				this.GetComponent<AudioSource>().PlayOneShot(btn_sound_clip,1f);
			}
	}
	
	public void StarsSoundPlay()
	{
		if(Constants.isSoundOn() == true)
		{	
			this.GetComponent<AudioSource>().PlayOneShot(starsCollect,1f);
		}
	}

	public void GreenRingSoundPlay()
	{
		if(Constants.isSoundOn() == true)
		{	
			this.GetComponent<AudioSource>().PlayOneShot(greenRing,1f);
		}
	}

	public void CarCrashSoundPlay()
	{
		if(Constants.isSoundOn() == true)
		{	
			this.GetComponent<AudioSource>().PlayOneShot(carCrash,1f);
		}
	}
	
	public void LevelCompleteSound()
	{
		// Follows the music setting rather than sound. This clip replaces the current music clip,
		// so menu or in-game music stops.
		if(Constants.isMusicOn() == true)
		{
			this.gameObject.GetComponent<AudioSource>().clip = level_complete;
			
			this.GetComponent<AudioSource>().Play();
		}
	}
	
	public void GameOverSound()
	{
		if(Constants.isMusicOn() == true)
		{
			this.gameObject.GetComponent<AudioSource>().clip = game_over;
			
			this.GetComponent<AudioSource>().Play();
		}
	}
}
