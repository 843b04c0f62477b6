using UnityEngine;

[AddComponentMenu("Project/Path/PathEnemy")]
public class PathEnemy : MonoBehaviour {
	public float speed = 0.3f;

	void Update () {
		Vector3 dir = PathGrid.GroundDir(transform.position);
		// No direction from the grid means the goal is reached.
		if (dir.sqrMagnitude > 0) {
			transform.rotation = Quaternion.LookRotation(dir);
			transform.position += dir * speed * Time.deltaTime;
		}
	}
}
