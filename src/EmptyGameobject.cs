/*
 * On start, resets the score text to "0", then tweens this object to (-85, -280), tilts it to -30
 * degrees and fades its sprite out.
 */
using UnityEngine;

public class EmptyGameobject : MonoBehaviour {
	
	public tk2dTextMesh score;
	
	void Start () {
		score.text="0";
		iTween.MoveTo(this.gameObject,iTween.Hash("position",new Vector3(-85f,-280,0),"time",1.0f));
		iTween.RotateTo(this.gameObject,iTween.Hash("z",-30f,"time",0.3f));
		// Fades the sprite's alpha from 1 to 0 over one second.
		iTween.ValueTo(this.gameObject,iTween.Hash("from",1,"to",0,"time",1f,"onupdate","OnUpdateTween","onupdatetarget",this.gameObject));
		
	}
	/// <summary>
	/// Only the alpha changes; the sprite's colour channels are kept as they are.
	/// </summary>
	void OnUpdateTween(float value){
		tk2dBaseSprite sprite = this.gameObject.GetComponent<tk2dBaseSprite>();
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b, value);
	}
	
}
