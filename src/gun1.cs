/*
 * Straight-flying pooled projectile: it moves along to at speed and damages any Enemy it touches.
 * Unless the collider is tagged Tower, it then returns itself to the shared static TempList
 * through Conteiner.TempList and spawns an explosion. After live seconds it is returned the same
 * way.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Weapon/Gun1")]
public class gun1 : Weapon {

	public GameObject explosion;
	public GameObject shot;
	
	protected float duration;
	
	protected static ArrayList TempList = new ArrayList();
	
	public Vector3 to = Vector3.forward;
	public float speed = 2;
	public float live = 4;

	// Use this for initialization
	void Start () {
		duration = live;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += to.normalized*speed*Time.deltaTime;
		
		
		duration -= Time.deltaTime;
		if(duration<0) Temp(gameObject);
	}

	void OnTriggerEnter(Collider other) {
		Enemy e = getEnemy(other.gameObject);
		damageEnemy(e);
		if(other.gameObject.tag!="Tower")
		{
			Temp(gameObject);
		
			if(explosion!=null) Instantiate(explosion, transform.position, Quaternion.identity);
		}
	}

	public override void setTo(Vector3 to) {
		this.to = to;
	}

	public override void Restart() {
		if(shot!=null) {
			GameObject g = shot.GetComponent<Shot>().Create(shot);
			g.transform.position = transform.position;
			g.transform.LookAt(transform.position+to);
		}
	}
	
	public override void Reset() {
		// Reset restores the lifetime when Weapon.CreateList reuses a pooled instance, since Start
		// does not run again for it.
		duration = live;
	}

	public override GameObject Create(GameObject obj) {
		return Weapon.CreateList(obj, TempList);
	}

	public override void Temp(GameObject obj) {
		Conteiner.TempList(obj, TempList);
	}
}
