using UnityEngine;

/// <summary>
/// On Car1 and Car2: a circle ("sphere") scores one and goes back to its pool; a square ends the game.
/// </summary>
public class Car : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.tag == "sphere"){
			MainGameController.score++;
			other.Recycle();
		}
		else{
			MainGameController.isgameover=true;
		}
	}
}
