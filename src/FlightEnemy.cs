/*
 * Moves an object along the direction PathGrid.FilightDir returns for its position, turning
 * smoothly toward it, and drives the walk animation's weight and speed from the distance moved
 * this frame.
 */
using UnityEngine;

[AddComponentMenu("Project/Path/FlightEnemy")]
public class FlightEnemy : MonoBehaviour {
	public float speed = 0.3f;
	public float speedRotation = 4.0f;
	public float animationSpeed = 300.0f;
	public float sleepVelocity;

	protected Animation anim;

	void Start () {
		anim = GetComponent<Animation>();
	}

	void Update () {
		Vector3 movement = Vector3.zero;
		Vector3 dir = PathGrid.FilightDir(transform.position);
		// A zero direction leaves the object in place, so movement stays zero and the walk fades
		// out.
		if (dir.sqrMagnitude > 0) {
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), speedRotation * Time.deltaTime);
			movement = transform.forward * Time.deltaTime * speed;
			transform.position += movement;
		}
		Vector3 localMove = transform.InverseTransformDirection(movement);
		// sleepVelocity is compared with the distance moved per frame, both squared.
		if (movement.sqrMagnitude <= sleepVelocity * sleepVelocity) {
			anim.Blend("walk", 0, 0.2f);
		} else {
			anim.Blend("walk", 1, 0.2f);
			AnimationState state = anim["walk"];
			float velocity = Mathf.Abs(localMove.z);
			// Playback speed is forward distance this frame times animationSpeed: 0.005 times 300
			// gives 1.5.
			state.speed = velocity * animationSpeed;
		}

	}
}
