/*
 * Expands a ring model from zero to full scale while fading the tint alpha of each child, then
 * destroys the ring once its duration has passed.
 */
using UnityEngine;

[AddComponentMenu ("Project/Detonator/RingWave")]
public class RingWave : MonoBehaviour {
	
	public double duration = 1.0d;
	public float scale = 1f;
	public Color color;


	public float rotation;
	public double timer;
	
	void Start () {
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			if (child.renderer != null && child.renderer.material != null) {
				// Each child gets its own material copy, so fading this ring leaves the shared
				// material of other rings untouched.
				child.renderer.material = (Material) Instantiate (child.renderer.material);
			}
		}
	}	
	
	void Update () {
		timer += Time.deltaTime;
		
		float percentTime = (float)(timer / duration); 
		//Size
		float s = scale * percentTime;
		// Scale grows linearly from zero: halfway through, scale 2 gives 1.
		transform.localScale = new Vector3(s, s, s);

		// Color
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			if (child.renderer != null && child.renderer.material != null) {
				Color c = color;
				// Alpha falls linearly from color.a to zero at the end of the duration.
				c.a = color.a*(1f-percentTime);
				child.renderer.material.SetColor("_TintColor", c);
			}
		}

		if (timer > duration) {
			Destroy(gameObject);
		}
	}
}
