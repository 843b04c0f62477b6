using UnityEngine;

public class shadowon : MonoBehaviour {

	public GameObject obj;
	public float duration = 0.3f;

	/// <summary>
	/// Alpha starts at 1 and falls by duration per second, so 0.3 takes about 3.3 seconds, then the
	/// object is disabled.
	/// </summary>
	private float hide = 1.0f;
	
	
	void Awake() {
		obj.SetActive(true);
	}

	// Use this for initialization
	void Start () {
		obj.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(hide<=0) return;
		hide -= Time.deltaTime*duration;
		Color c = obj.renderer.material.color;
		if(hide<0) hide =0;
		c.a = hide;
		obj.renderer.material.color = c;
		if(hide == 0) obj.SetActive(false);
	}
}
