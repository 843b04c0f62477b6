using UnityEngine;

/// <summary>
/// Health that weapons take away; at zero the bonus is paid once and the object removed.
/// </summary>
[AddComponentMenu("Project/Path/Enemy")]
public class Enemy : MonoBehaviour {

	public float health = 3;
	public double bonus = 1;
	public float height = 0.05f;

	private bool dead;

	public void damage(float dem) {
		if(dead) return;
		health -= dem;
		if(health > 0) return;
		dead = true;
		Economy.add(bonus);
		Destroy(gameObject);
	}

	//point the weapons aim at
	public Vector3 GetCenter() {
		return transform.position + Vector3.up * height;
	}
}
