/*
 * Base component for tower projectiles and beams. It holds a damage value, resolves the Enemy
 * behind a hit object, and applies single-target or radius damage. It also offers virtual setters
 * and pooling hooks for subclasses, where the base setters do nothing and the base Create and Temp
 * simply instantiate and destroy.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Weapon/Weapon")]
public class Weapon : MonoBehaviour {

	public float damage = 1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static Enemy getEnemy(GameObject obj) {
		if(obj==null) return null;
		Enemy e = obj.GetComponent<Enemy>();
		Resend r = obj.GetComponent<Resend>();
		// A Resend component overrides the object's own Enemy with its resend field.
		if(r!=null) e = r.resend;
		return e;
	}

	public void damageEnemy(Enemy en) {
		if(en!=null) en.damage(damage);
	}

	public void damageEnemy(Enemy en, float dem) {
		if(en!=null) en.damage(dem);
	}

	//дамага со всех объектов
	public void damageEnemys(float range) {
		damageEnemys(range, 1);
	}

	//дамага со всех объектов
	public void damageEnemys(float range, float smooth) {
		GameObject[] go = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0;i<go.Length;i++) {
			Vector3 pos = go[i].transform.position-transform.position;
			float dist = pos.magnitude;
			if(dist<=range) {
				Enemy en = getEnemy(go[i]);
				// Smooth 0 gives full damage everywhere in range, while smooth 1 falls linearly to
				// zero at the edge; for example range 0.6, dist 0.3 and smooth 1 give 0.5 *
				// damage.
				float dem = (((range-dist)/range-1)*smooth+1)*damage;
				damageEnemy(en, dem);
			}
		}
	}

	public virtual void setTo(Vector3 to) {

	}

	public virtual void setRange(float range) {
	}

	public virtual void setSpeed(float speed) {
	}
	
	public virtual void setSlow(float slow) {
	}

	public virtual void TimeSlow(float time) {
	}

	public virtual void StartObject(GameObject obj) {
		
	}

	public virtual void Reset() {
		
	}

	public virtual void Restart() {
		
	}

	public virtual GameObject Create(GameObject obj) {
		return (GameObject)Instantiate(obj);
	}

	public static GameObject CreateList(GameObject obj, ArrayList list) {
		if(list.Count>0) {
			GameObject go = (GameObject)list[list.Count-1];
			list.RemoveAt(list.Count-1);
			go.transform.parent = null;
			go.SetActive(true);
			Weapon w = go.GetComponent<Weapon>();
			w.Reset();
			return go;
		} else
			return (GameObject)Instantiate(obj);
	}

	public virtual void Temp(GameObject obj) {
		Destroy(obj);
	}
}
