/*
 * Pooled beam: on the first frame after creation or reuse it raycasts along to, stretches itself
 * toward the hit or to MaxLen, and damages the Enemy hit. It then ramps its tint alpha from 0 to 1
 * over live seconds before returning to the static pool.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Weapon/Gun3")]
public class gun3 : Weapon {

	protected static ArrayList TempList = new ArrayList();

	public Vector3 to;

	public Material mat;

	public float MaxLen = 4;
	public float live = 0.3f;

	private bool update = true;
	protected float duration;
	protected float invLive;

	// Use this for initialization
	void Start () {
		duration = live;
		invLive = 1.0f/live;
		// The material is copied so fading one beam does not change others that share the asset.
		if(mat!=null) mat = (Material)Instantiate(mat);
		for(int i=0;i<transform.childCount;i++) {
			Transform t = transform.GetChild(i);
			t.renderer.material = mat;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(update) {
			Ray ray = new Ray(transform.position, to);
			RaycastHit hit = new RaycastHit();
			float len = MaxLen;
			// Layer 9 ignores itself only for this cast and is restored right after.
			Physics.IgnoreLayerCollision(9, 9, true);
			if(Physics.Raycast(ray, out hit)) {
				len = Vector3.Distance(hit.point, transform.position)+0.05f;
			}
			Physics.IgnoreLayerCollision(9, 9, false);
			// Len is multiplied into the z scale, so a hit 1.95 away gives len 2.0 and a z scale
			// of 20.
			transform.localScale = new Vector3(1, 1, len*10);
			transform.LookAt(transform.position+to, Vector3.up);
			
			if(hit.transform) {
				Enemy en = Weapon.getEnemy(hit.transform.gameObject);
				if(en!=null) en.damage(damage);
			}
			
			update = false;
		}
		
		if(mat!=null) {
			Color c = mat.GetColor("_TintColor");
			c.a = (live-duration)*invLive;
			mat.SetColor("_TintColor", c);
		}
		
		duration-=Time.deltaTime;
		if(duration<0) Temp(gameObject);
	}

	public override void setTo(Vector3 to) {
		this.to = to;
		transform.LookAt(transform.position+to, Vector3.up);
	}
	
	public override void Reset() {
		// Update is re-armed so a reused beam casts and deals damage again.
		duration = live;
		update = true;
	}

	public override GameObject Create(GameObject obj) {
		return Weapon.CreateList(obj, TempList);
	}

	public override void Temp(GameObject obj) {
		Conteiner.TempList(obj, TempList);
	}
}
