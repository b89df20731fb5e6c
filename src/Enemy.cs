/*
 * Moves each enemy down by speed/2×0.04 per frame, which is 8 units at 400. It recycles the enemy
 * below y -700, or while isrecycle is set.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	public static bool isrecycle;
	public static float speed=400;
	void Update () {
		if(MainGameController.score>=5&&!MainGameController.isgameover&&!MainGameController.ispause){
			speed = 500;
		}
		transform.Translate(Vector3.down*(speed/2)*0.04f);
		if(transform.position.y<-700){
			this.Recycle();
		}
		if(isrecycle){
			
			this.Recycle();
			
		}
        
	}
}
