/*
 * Homing missile: during wait seconds it grows from zero to full scale while following the start
 * object and dragging its launch effect along. It then accelerates, turns toward the nearest enemy
 * center and expires after live seconds. Contact damages any Enemy and, except for Tower or Effect
 * tags, destroys it with an explosion.
 */
using UnityEngine;

[AddComponentMenu("Project/Weapon/Gun4")]
public class gun4 : Weapon {

	public GameObject explosion;
	public GameObject shot;
	public GameObject start;
	
	private float currentSpeed;
	public Vector3 to = Vector3.forward;
	public float speed = 2;
	public float rotateSpeed = 2;
	public float wait = 0.5f;
	public float live = 4;
	public float scwait;
	private GameObject st;

	// Use this for initialization
	void Start () {
		scwait = 1.0f/wait;
		transform.localScale = Vector3.zero;
		if(shot!=null) {
			st = (GameObject)Instantiate(shot);
			st.transform.position = transform.position;
			st.transform.LookAt(transform.position+to);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(wait>0) {
			wait-=Time.deltaTime;
			// The scale s rises from 0 to 1: wait 0.5 gives scwait 2, and with 0.2 left s = 1 -
			// 0.4 = 0.6.
			float s = 1-(scwait*wait);
			if(start!=null) {
				transform.position = start.transform.position;
			}
			if(st!=null) st.transform.position = transform.position;
			transform.localScale = new Vector3(s,s,s);
			return;
		}
		transform.localScale = new Vector3(1,1,1);
		transform.position += to.normalized*currentSpeed*Time.deltaTime;
		
		findTo();
		
		live -= Time.deltaTime;
		if(live<0) Destroy(gameObject);
	}
	
	private void findTo() {
		if(currentSpeed<speed) currentSpeed+=Time.deltaTime;
		if(currentSpeed>speed) currentSpeed = speed;
		GameObject[] ens = GameObject.FindGameObjectsWithTag("Enemy");
		if(ens.Length<=0) return;
		Enemy en = ens[0].GetComponent<Enemy>();
		if(en==null) return;
		Vector3 dist = en.GetCenter()-transform.position;
		Vector3 fto = dist;
		float len = dist.sqrMagnitude;
		foreach(GameObject go in ens) {
			en = go.GetComponent<Enemy>();
			// One enemy without an Enemy component ends the search for this frame, leaving to
			// unchanged.
			if(en==null) return;
			dist = en.GetCenter()-transform.position;
			if(dist.sqrMagnitude<len) {
				len = dist.sqrMagnitude;
				fto = dist;
			}
		}
		to = Vector3.Slerp(to, fto.normalized, Time.deltaTime*rotateSpeed).normalized;
		// The target speed scales with alignment: facing the target gives full speed, and 90
		// degrees or more gives zero. currentSpeed then moves toward it by deltaTime per frame,
		// slowing the missile while it turns.
		float sf = Vector3.Dot(to.normalized, fto.normalized);
		if(sf<0) sf = 0;
		if(sf>1) sf = 1;
		sf = speed*sf;
		if(currentSpeed < sf) currentSpeed+=Time.deltaTime;
		if(currentSpeed > sf) currentSpeed-=Time.deltaTime;
		if(currentSpeed > speed) currentSpeed = speed;
	}

	void OnTriggerEnter(Collider other) {
		Enemy e = getEnemy(other.gameObject);
		damageEnemy(e);
		if( (other.gameObject.tag!="Tower") &&
			(other.gameObject.tag!="Effect") ) {
			
			Destroy(gameObject);
			if(explosion!=null) Instantiate(explosion, transform.position, Quaternion.identity);
		}
	}

	public override void setTo(Vector3 to) {
		this.to = to;
	}
	
	public override void StartObject(GameObject obj) {
		start = obj;
	}
}
