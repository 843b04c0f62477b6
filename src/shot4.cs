/*
 * Counts Live down each frame and destroys its GameObject once it drops below zero.
 */
using UnityEngine;


[AddComponentMenu("Project/Weapon/Shot4")]
public class shot4 : MonoBehaviour {

    public float Live = 0.5f;

    private float duration;

	void Start () {
	
	}
	
	void Update () {
        Live -= Time.deltaTime;
        if (Live < 0) Destroy(this.gameObject);
	}

}
