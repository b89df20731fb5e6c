/*
 * Plays sound effects through one AudioSource on a single instance that survives scene loads.
 * Instance returns the controller already in the scene or creates an "AudioController" object.
 * Awake keeps the first instance, destroys later copies and loads the button click clip. Volume
 * follows the saved effect state and is rechecked whenever PlayerPrefsController toggles that
 * state.
 */
using UnityEngine;

public class EffectMusicController : MonoBehaviour {
	private static EffectMusicController instance = null;
	public static EffectMusicController Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;
				
				if(instance == null)
				{
					instance = new GameObject("AudioController").AddComponent<EffectMusicController>();
				}
			}
			return instance;
		}
		
	}

	GameObject cameraTemp;

	AudioSource audioSrc=null;
	AudioClip buttonAudioClip;
	void Awake(){
		cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
			buttonAudioClip = Resources.Load("button_click") as AudioClip;
		}
		else{
			if(instance != this)
			{
				Destroy(this.gameObject);
				return;
			}
		}
		// Copies return above, so only the kept instance reaches Setup and gets an AudioSource.
		Setup();
	}

	void Setup(){
		if(audioSrc==null){
			audioSrc = this.gameObject.GetComponent<AudioSource>();
		}
		if(audioSrc==null){
			audioSrc = this.gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake=false;
			
			CheckSoundEffectState();

		}
	}

	public void Play(AudioClip clip){
		if(this.camera==null){
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		}

		// The source moves to the main camera's position before each one-shot.
		this.gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot(clip);
	}
	
	public void Stop()
	{
		audioSrc.Stop();
	}

	public void PlayButtonAudio(){
		if(this.camera==null){
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		}
		
		this.gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot(buttonAudioClip);
	}

	public void CheckSoundEffectState(){
		if(PlayerPrefsController.Instance.soundEffectState==AudioState.turnOn){
			// Effects on gives a volume of 0.5 and off gives 0, which mutes every later one-shot
			// until the state is toggled again.
			audioSrc.volume = 0.5f;
		}
		else{
			audioSrc.volume = 0f;
		}
	}
}
