/*
 * Splash screen fade: tint alpha follows the keyframes 0, 1, 1, 0 over three equal parts of
 * duration, then NextScene loads.
 */
using UnityEngine;

public class pelrovia : MonoBehaviour {

	
	float[] fanim;
	private float timer;
	public string NextScene = "level1";
	public float duration = 2f;

	void Start () {
		fanim = new float[4];
		fanim[0] = 0;
		fanim[1] = 1;
		fanim[2] = 1;
		fanim[3] = 0;
	}
	
	void Update () {
		timer += Time.deltaTime;
		float t = timer/duration;
		// With duration 2 at timer 1.5, t is 0.75 and idx is 2, so alpha is Lerp(1, 0, 0.25) =
		// 0.75.
		int idx = (int)Mathf.Floor(t*3);
		float sm = t*3-idx;
		float al;
		if(idx>2) al = fanim[3];
		else al = Mathf.Lerp(fanim[idx], fanim[idx+1], sm);
		Color c = renderer.material.GetColor("_TintColor");
		c.a = al;
		renderer.material.SetColor("_TintColor", c);
		if(t>=1) Application.LoadLevel(NextScene);
	}
}
