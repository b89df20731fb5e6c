/*
 * Runs a round: each button swaps one car between its two lanes, and the static ispause,
 * isgameover and score are shared with Enemy and OverLine. Enabling the object resets the round
 * through AgainButton. Once isgameover is set, Update saves the best score and stops tweens named
 * "act". Through wait, it then shows the ending menu a second later.
 */
using System.Collections;
using UnityEngine;
public class MainGameController : MonoBehaviour {
		
	public GameObject Car1;
	public GameObject Car2;
	public GameObject PauseMenu;
	public GameObject EndingMenu;
	public GameObject Overline;
	/// <summary>
	/// Car1 uses x -270 (left, where it starts) or -90. Car2 uses 90 or 270, and starts at 270,
	/// hence car2isleft starts false.
	/// </summary>
	private bool car1isleft=true;
	private bool car2isleft;
	public static bool ispause;
	public static bool isgo;
	public static bool isgameover=false;
	public static int score;
	private int topscore;
	public tk2dTextMesh Score;
	public tk2dTextMesh _Score;
	public tk2dTextMesh TopScore;

	private void LeftButton(){
		if(!isgameover&&!ispause){
			if(car1isleft){
				car1isleft=false;
				// Naming the tween "act" lets Update stop it with StopByName when the game ends.
				iTween.MoveTo(Car1.gameObject,iTween.Hash("position",new Vector3(-90f,-280f,0f),"time",1.0f,"name","act"));
				StartCoroutine(car1right());

			}
			else{
				car1isleft=true;
				iTween.MoveTo(Car1.gameObject,iTween.Hash("position",new Vector3(-270f,-280f,0f),"time",1f,"name","act"));
				StartCoroutine(car1left());
			}
		}
	}
	IEnumerator car1right(){
		iTween.RotateTo(Car1.gameObject,iTween.Hash("z",-30f,"time",0.3f,"name","act"));
		// Waiting 0.32 s, just past the 0.3 s tilt, lets the tilt finish before the car
		// straightens.
		yield return new WaitForSeconds(0.32f);
		iTween.RotateTo(Car1.gameObject,iTween.Hash("z",0f,"time",0.2f,"name","act"));
	}
	IEnumerator car1left(){
		iTween.RotateTo(Car1.gameObject,iTween.Hash("z",30f,"time",0.3,"name","act"));
		yield return new WaitForSeconds(0.32f);
		iTween.RotateTo(Car1.gameObject,iTween.Hash("z",0f,"time",0.2f,"name","act"));
	}

	private void RightButton(){
		if(!isgameover&&!ispause){
			if(car2isleft){
				car2isleft=false;
				iTween.MoveTo(Car2.gameObject,iTween.Hash("position",new Vector3(270f,-280f,0f),"time",1.0f,"name","act"));
				StartCoroutine(car2right());
				
			}
			else{
				car2isleft=true;
				iTween.MoveTo(Car2.gameObject,iTween.Hash("position",new Vector3(90f,-280f,0f),"time",1f,"name","act"));
				StartCoroutine(car2left());
			}
		}
	}
	IEnumerator car2right(){
		iTween.RotateTo(Car2.gameObject,iTween.Hash("z",-30f,"time",0.3f,"name","act"));
		yield return new WaitForSeconds(0.32f);
		iTween.RotateTo(Car2.gameObject,iTween.Hash("z",0f,"time",0.2f,"name","act"));
	}
	IEnumerator car2left(){
		iTween.RotateTo(Car2.gameObject,iTween.Hash("z",30f,"time",0.3,"name","act"));
		yield return new WaitForSeconds(0.32f);
		iTween.RotateTo(Car2.gameObject,iTween.Hash("z",0f,"time",0.2f,"name","act"));
	}
	private void PauseButton(){
		if(!isgameover&&!ispause){
			Time.timeScale = 0;
			Enemy.speed = 0;
			ispause=true;
			PauseMenu.SetActive(true);
		}
	}
	private void ContinueButton(){
		Time.timeScale = 1;
		// Enemy only ever raises speed to 500, so the value 400 below score 5 must be restored
		// here.
		if(score<5){Enemy.speed = 400;}
		else{Enemy.speed = 500;}
		ispause=false;
		PauseMenu.SetActive(false);
	}
	IEnumerator AgainButton(){
		ispause=false;
		PauseMenu.SetActive(false);
		Enemy.isrecycle=true;
		Overline.SetActive(false);
		// While isrecycle is true, every enemy recycles itself in Update; the 0.04 s wait lets
		// that happen before the flag clears.
		yield return new WaitForSeconds(0.04f);
		Car1.transform.position=new Vector3(-270f,-280f,0f);
		Car2.transform.position=new Vector3(270f,-280f,0f);
		// The identity rotation sets the cars straight again.
		Car1.transform.rotation=Quaternion.identity;
		Car2.transform.rotation=Quaternion.identity;
		car1isleft=true;
		car2isleft=false;
		Enemy.isrecycle=false;
		isgameover=false;
		isgo=false;
		EndingMenu.SetActive(false);
		// Reactivating Overline runs OnEnable on its components again.
		Overline.SetActive(true);
		score=0;
		Enemy.speed = 400;
	}
	void OnEnable(){
		StartCoroutine(AgainButton());
	}

	IEnumerator wait(){
		// isgo is set first so that Update, which runs every frame during game over, starts this
		// only once.
		isgo=true;
		Enemy.speed = 0;
		yield return new WaitForSeconds(1f);
		EndingMenu.SetActive(true);
	}

	void Update () {
		if(isgameover){
			topscore = PlayerPrefs.GetInt("twocars_topscore");
			// Example: with 12 stored, a score of 7 shows 12; a score of 15 shows and saves 15,
			// and so does a tie.
			if(topscore>score){
				TopScore.text=""+topscore;
			}else{
				TopScore.text=""+score;
				PlayerPrefs.SetInt("twocars_topscore",score);
			}
			iTween.StopByName("act");
			if(!isgo){
				StartCoroutine(wait());
			}
		}
		Score.text=""+score;
		_Score.text=""+score;
	}


}
