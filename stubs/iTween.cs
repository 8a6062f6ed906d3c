// Stand-in for the iTween tweening plug-in: MoveTo slides an object's x to a target over a time in scaled
// seconds (evenly, whatever the easing); the camera fade only keeps its amount, as nothing is drawn.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInOutSine }
	public static float fade;
	float from, to, time, elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position.x;
		tween.to = Convert.ToSingle(args["x"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.elapsed = 0;
		tween.enabled = true;
	}

	public static void CameraFadeAdd(Texture2D texture, int depth) { fade = 0; }
	public static void CameraFadeTo(float amount, float time) { fade = amount; }

	void Update() {
		elapsed += Time.deltaTime;
		Vector3 p = transform.position;
		transform.position = new Vector3(Mathf.Lerp(from, to, elapsed / time), p.y, p.z);
		if (elapsed >= time)
			enabled = false;
	}
}
