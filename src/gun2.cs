/*
 * Splash projectile that flies along to and, on touching anything not tagged Tower, deals radius
 * damage within range, then destroys itself and spawns an explosion.
 */
using UnityEngine;

[AddComponentMenu("Project/Weapon/Gun2")]
public class gun2 : Weapon {

	public GameObject explosion;

	public Vector3 to = Vector3.forward;
	public float speed = 1;
	public float live = 4;
	public float range = 0.6f;

	protected Quaternion correct;

	// Use this for initialization
	void Start () {
		correct = transform.rotation;
		transform.LookAt(transform.position+to);
		// Applying the initial rotation after LookAt keeps the model's own orientation relative to
		// the flight direction, here and every frame in Update.
		transform.rotation *= correct;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += to.normalized*speed*Time.deltaTime;
		transform.LookAt(transform.position+to);
		transform.rotation *= correct;
		
		live -= Time.deltaTime;
		
		if(live<0) Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag!="Tower")
		{
			damageEnemys(range);
		
			Destroy(gameObject);
			if(explosion!=null) Instantiate(explosion, transform.position, Quaternion.identity);
		}
	}

	public override void setTo(Vector3 to) {
		this.to = to;
	}
}
