/*
 * Switches between the title, WayScene and main game panels by activating one and hiding the
 * others, and handles the sound and share buttons. Start begins the background music, targets 60
 * frames per second and picks the sound icon sprite from the saved music state.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	public GameObject MainGame;
	public GameObject TitleScene;
	public GameObject WayScene;
	public GameObject musicpic;
	public AudioClip Music;
	bool isstart;
	private void StartButton(){
		MainGame.SetActive(false);
		TitleScene.SetActive(false);
		WayScene.SetActive(true);
		
	}
	private void HomeButton(){
		// Restores normal time, since PauseButton leaves timeScale at 0.
		Time.timeScale = 1;
		MainGame.SetActive(false);
		WayScene.SetActive(false);
		TitleScene.SetActive(true);
	}
	private void StartGame(){
	
		WayScene.SetActive(false);
		TitleScene.SetActive(false);
		MainGame.SetActive(true);
	}

	IEnumerator colorchange(){
		// isstart blocks a second run while the first is still waiting.
		if(!isstart){
			isstart = true;
			TitleScene.SetActive(false);
			MainGame.SetActive(true);
			// The tween sits on WayScene but sends its values to OnUpdateTween here, which writes
			// each one into the alpha of WayScene's sprite.
			iTween.ValueTo(WayScene.gameObject,iTween.Hash("from",1,"to",0,"time",1f,"onupdate","OnUpdateTween","onupdatetarget",this.gameObject));
			yield return new WaitForSeconds(.6f);
			isstart=false;
			WayScene.SetActive(false);
			iTween.ValueTo(WayScene.gameObject,iTween.Hash("from",0,"to",1,"time",1f,"onupdate","OnUpdateTween","onupdatetarget",this.gameObject));
		}
	}

	void OnUpdateTween(float value){
		tk2dBaseSprite sprite = WayScene.GetComponent<tk2dBaseSprite>();
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b, value);  

	}
	void Start(){
		BackgroundMusicController.Instance.Play(Music);
		Application.targetFrameRate=60;
		if(PlayerPrefsController.Instance.bgMusicState==AudioState.turnOff){
			musicpic.GetComponent<tk2dSlicedSprite>().SetSprite("声音关");
		}
		else{
			musicpic.GetComponent<tk2dSlicedSprite>().SetSprite("声音开");
		}
	}
	private void SoundSwitch(){
		// The click plays before the toggle, so it uses the effect volume that was in force before
		// the press.
		EffectMusicController.Instance.PlayButtonAudio();
		PlayerPrefsController.Instance.ChangeBgMusicState();
		// Music and effects flip together, but the icon reflects only the music state.
		PlayerPrefsController.Instance.ChangeSoundEffectState();
		CheckSound();
	}
	private void CheckSound(){
		if(PlayerPrefsController.Instance.bgMusicState==AudioState.turnOff){
			musicpic.GetComponent<tk2dSlicedSprite>().SetSprite("声音关");
		}
		else{
			musicpic.GetComponent<tk2dSlicedSprite>().SetSprite("声音开");
		}
	}

	private void ShareButton(){
		EasySDK.CallShare("双车专虐单身狗，我跑到了"+PlayerPrefs.GetInt("twocars_topscore")+"的高分，单身不服？","双车专虐单身狗，我跑到了"+PlayerPrefs.GetInt("twocars_topscore")+"的高分，单身不服？");
	}
}
