using UnityEngine;

/// <summary>
/// Singleton that survives scene loads and plays the looping music; a second copy destroys itself
/// in Awake. The volume follows the saved music state.
/// </summary>
public class BackgroundMusicController : MonoBehaviour {
	private static BackgroundMusicController instance = null;
	public static BackgroundMusicController Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;
				
				if(instance == null)
				{
					instance = new GameObject("BackgroundMusicController").AddComponent<BackgroundMusicController>();
				}
			}
			return instance;
		}
		
	}

	AudioSource audioSrc=null;
	void Awake(){
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else{
			if(instance != this)
			{
				Destroy(this.gameObject);
				return;
			}
		}
		Setup();
	}

	void Setup(){
		if(audioSrc==null){
			audioSrc = this.gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake=false;
			audioSrc.loop=true;
			CheckBGMusicState();
		}
	}

	public void Play(AudioClip clip){
		audioSrc.clip = clip;
		audioSrc.Play();
	}

	public void CheckBGMusicState(){
		if(PlayerPrefsController.Instance.bgMusicState==AudioState.turnOn){
			audioSrc.volume = 0.5f;
		}
		else{
			audioSrc.volume = 0f;
		}
	}
}
