using UnityEngine;

/// <summary>
/// Set by SlowPulse; when timer runs out the PathEnemy gets RestoreSpeed back and this removes
/// itself, so the next pulse starts a new one.
/// </summary>
public class SlowEffect : MonoBehaviour {

	public float RestoreSpeed;
	public float timer;

	void Update () {
		timer -= Time.deltaTime;
		if(timer > 0) return;
		PathEnemy pathEnemy = GetComponent<PathEnemy>();
		if(pathEnemy != null) pathEnemy.speed = RestoreSpeed;
		Destroy(this);
	}
}
