/*
 * Holds the saved music, effect and review settings in one lazily created instance. The first
 * Instance access reads all three from PlayerPrefs and writes defaults for any missing keys. The
 * Change methods flip a value and save it as an int; for the two audio settings, they also tell
 * the matching controller to reapply it.
 */
using UnityEngine;

public class PlayerPrefsController {

	const string Game_BGMusicState="TwoCars_BGMusicState";


	const string Game_SoundEffectState="TwoCars_SoundEffectState";


	const string Game_ReviewState="TwoCars_ReviewState";
	
	
	public AudioState bgMusicState;
	public AudioState soundEffectState;
	public ReviewState reviewState;

	static PlayerPrefsController instance;
	
	public static PlayerPrefsController Instance{
		get{
			if(instance==null){
				instance = new PlayerPrefsController();
				instance.GetAllPrefs();
			}
			return instance;
		}
	}
	
	void GetAllPrefs() {


		if (PlayerPrefs.HasKey(Game_BGMusicState)) {
			bgMusicState = (AudioState)PlayerPrefs.GetInt(Game_BGMusicState);
		} else {

			// A missing key gets music on, saved at once, so later launches read it back.
			bgMusicState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
		}
	
		
		if (PlayerPrefs.HasKey(Game_SoundEffectState)) {
			soundEffectState = (AudioState)PlayerPrefs.GetInt(Game_SoundEffectState);
		} else {

			soundEffectState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
		}
	
		
		if (PlayerPrefs.HasKey(Game_ReviewState)) {
			reviewState = (ReviewState)PlayerPrefs.GetInt(Game_ReviewState);
		} else {

			reviewState = ReviewState.Off;
			PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
		}
	
	}


	
	public void ChangeBgMusicState() {

		if (bgMusicState == AudioState.turnOn) {
			bgMusicState = AudioState.turnOff;
		} else {
			bgMusicState = AudioState.turnOn;

		}
		PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
		BackgroundMusicController.Instance.CheckBGMusicState();

	}
	
	
	public void ChangeSoundEffectState() {
		if (soundEffectState == AudioState.turnOn) {
			soundEffectState = AudioState.turnOff;
		} else {
			soundEffectState = AudioState.turnOn;
		}
		Debug.Log(soundEffectState);
		PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
		// EffectMusicController.Instance creates the effect controller if none exists yet, then
		// its volume is reset from the new state.
		EffectMusicController.Instance.CheckSoundEffectState();
	}


	/// <summary>
	/// Moves only from Off to On; once the state is On, calls do nothing and nothing is written.
	/// </summary>
	public void ChangeReviewState() {

		if (reviewState == ReviewState.Off) {
			reviewState = ReviewState.On;
			PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
		}
	}
	
	
}
