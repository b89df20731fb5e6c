/*
 * Spawns enemies in four lanes and ends the game when an object tagged "sphere" enters this
 * trigger. OnEnable starts two spawn loops, one for the left lanes at x -270 and -90 and one for
 * the right lanes at 90 and 270. Both run while the game is neither over nor paused. A hit sets
 * isgameover, recycles the object, plays the die clip and blinks the marker, y1 to y4, for that
 * lane.
 */
using UnityEngine;
using System.Collections;

public class OverLine : MonoBehaviour {
	public Enemy ry;
	public Enemy rf;
	public Enemy by;
	public Enemy bf;
	public GameObject y1;
	public GameObject y2;
	public GameObject y3;
	public GameObject y4;
	public AudioClip die;
	Vector3 po1 = new Vector3(-270f,700f,0);
	Vector3 po2 = new Vector3(-90f,700f,0);
	Vector3 po3 = new Vector3(90f,700f,0);
	Vector3 po4 = new Vector3(270f,700f,0);
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "sphere")
		{
			MainGameController.isgameover=true;
			other.Recycle();
			EffectMusicController.Instance.Play(die);
			// Each test matches one spawn lane x, so at most one blink starts.
			if(other.transform.position.x==-270f){
				StartCoroutine(action1());
			}
			if(other.transform.position.x==-90f){
				StartCoroutine(action2());
			}
			if(other.transform.position.x==90f){
				StartCoroutine(action3());
			}
			if(other.transform.position.x==270f){
				StartCoroutine(action4());
			}
			Debug.Log("over");
		}
	}

	IEnumerator action1(){
		Vector3 po = y1.transform.position;
		yield return new WaitForSeconds(0.2f);
		// Alternates z between -1 and 2 four times at 0.2 s steps, 0.8 s in all, ending at 2; x
		// and y come from the copy taken at the start.
		po.z=-1;
		y1.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y1.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=-1;
		y1.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y1.transform.position=po;
	}
	IEnumerator action2(){
		Vector3 po = y2.transform.position;
		yield return new WaitForSeconds(0.2f);
		po.z=-1;
		y2.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y2.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=-1;
		y2.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y2.transform.position=po;
	}
	IEnumerator action3(){
		Vector3 po = y3.transform.position;
		yield return new WaitForSeconds(0.2f);
		po.z=-1;
		y3.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y3.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=-1;
		y3.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y3.transform.position=po;
	}
	IEnumerator action4(){
		Vector3 po = y4.transform.position;
		yield return new WaitForSeconds(0.2f);
		po.z=-1;
		y4.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y4.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=-1;
		y4.transform.position=po;
		yield return new WaitForSeconds(0.2f);
		po.z=2;
		y4.transform.position=po;
	}
	/// <summary>
	/// The loops end on pause or game over and only start again when this object is re-enabled.
	/// </summary>
	void OnEnable(){
		StartCoroutine(lineleft());
		StartCoroutine(lineright());
	}
	
	
	/// <summary>
	/// Start runs before any spawn, since each loop waits at least 0.6 s before its first Spawn.
	/// </summary>
	void Start(){
		ry.CreatePool();
		rf.CreatePool();
		by.CreatePool();
		bf.CreatePool();
	}

	IEnumerator lineleft(){
		while(!MainGameController.isgameover&&!MainGameController.ispause){
			// Range(0,4) gives 0 to 3: 0 and 1 put by or bf in po1, and 2 and 3 put them in po2.
			var pick = Random.Range(0,4);
			if(MainGameController.score<5){
				// Below score 5, spawns come every 1.2 to 1.5 s; from 5 on, they come every 0.6 to
				// 0.9 s here and every 0.6 to 0.8 s on the right.
				yield return new WaitForSeconds(Random.Range(1.2f,1.5f));
				if(pick==0){by.Spawn(po1);}
				if(pick==1){bf.Spawn(po1);}
				if(pick==2){by.Spawn(po2);}
				if(pick==3){bf.Spawn(po2);}
			}
			else{
				yield return new WaitForSeconds(Random.Range(0.6f,0.9f));
				if(pick==0){by.Spawn(po1);}
				if(pick==1){bf.Spawn(po1);}
				if(pick==2){by.Spawn(po2);}
				if(pick==3){bf.Spawn(po2);}
			}
		}
	}
	IEnumerator lineright(){
		while(!MainGameController.isgameover&&!MainGameController.ispause){
			var pick = Random.Range(0,4);
			if(MainGameController.score<5){
				yield return new WaitForSeconds(Random.Range(1.2f,1.5f));
				if(pick==0){ry.Spawn(po3);}
				if(pick==1){rf.Spawn(po3);}
				if(pick==2){ry.Spawn(po4);}
				if(pick==3){rf.Spawn(po4);}
			}
			else{
				yield return new WaitForSeconds(Random.Range(0.6f,0.8f));
				if(pick==0){ry.Spawn(po3);}
				if(pick==1){rf.Spawn(po3);}
				if(pick==2){ry.Spawn(po4);}
				if(pick==3){rf.Spawn(po4);}
			}
		}
	}
	
}
