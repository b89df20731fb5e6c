// Stand-in for iTween: linear tweens, each a component on its target that runs in scaled time
// from the target's Update, so only while the target is active.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string tweenName;
	float time, elapsed;
	Action<float> apply;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		Vector3 from = t.position, to = (Vector3)args["position"];
		Launch(target, args, k => t.position = from + (to - from) * k);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		float from = t.rotation.eulerAngles.z, to = Convert.ToSingle(args["z"]);
		Launch(target, args, k => t.rotation = Quaternion.Euler(0, 0, from + (to - from) * k));
	}

	// Sends onupdate with the value to onupdatetarget each frame.
	public static void ValueTo(GameObject target, Hashtable args) {
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		GameObject receiver = (GameObject)args["onupdatetarget"];
		Launch(target, args, k => receiver.SendMessage((string)args["onupdate"], from + (to - from) * k));
	}

	public static void StopByName(string name) {
		foreach (iTween tween in FindObjectsOfType(typeof(iTween)))
			if (tween.tweenName == name) Destroy(tween);
	}

	static void Launch(GameObject target, Hashtable args, Action<float> apply) {
		iTween tween = target.AddComponent<iTween>();
		tween.tweenName = args["name"] as string;
		tween.time = Convert.ToSingle(args["time"]);
		tween.apply = apply;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float k = Math.Min(1, elapsed / time);
		apply(k);
		if (k >= 1) Destroy(this);
	}
}
