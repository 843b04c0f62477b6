using UnityEngine;

/// <summary>
/// A built tower: every Reload seconds it makes its weapon at itself, aimed at the nearest enemy
/// centre within Range. NextLevel is the tower it upgrades to.
/// </summary>
[AddComponentMenu("Project/Tower/Tower")]
public class Tower : MonoBehaviour {

	public string Name = "Tower";
	public string Info = "";
	public Texture View;
	public double cost = 5;
	public GameObject NextLevel;
	public GameObject weapon;
	public float Range = 1;
	public float Reload = 1;

	private float reload;

	void Update () {
		reload -= Time.deltaTime;
		if(reload > 0 || weapon == null) return;
		Enemy en = nearest();
		if(en == null) return;
		reload = Reload;
		// The weapon's own Create, so pooled weapons come out of their pool.
		GameObject g = weapon.GetComponent<Weapon>().Create(weapon);
		g.transform.position = transform.position;
		Weapon w = g.GetComponent<Weapon>();
		w.setTo(en.GetCenter() - transform.position);
		w.setRange(Range);
		w.StartObject(gameObject);
		w.Restart();
	}

	private Enemy nearest() {
		Enemy target = null;
		float len = Range;
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Enemy")) {
			Enemy en = Weapon.getEnemy(go);
			if(en == null) continue;
			float dist = Vector3.Distance(en.GetCenter(), transform.position);
			if(dist <= len) {
				len = dist;
				target = en;
			}
		}
		return target;
	}

	public string GetName() {
		return Name;
	}

	public string GetInfo() {
		return Info + "\nCost: " + cost;
	}

	public Texture GetViewTexture() {
		return View;
	}

	public bool CanUpgrade() {
		return NextLevel != null && Economy.costTest(NextLevel.GetComponent<Tower>().cost);
	}

	/// <summary>
	/// Buys NextLevel and puts it in this tower's place; this one leaves the scene at once.
	/// </summary>
	public GameObject Upgrade() {
		if(!CanUpgrade()) return null;
		Economy.buy(NextLevel.GetComponent<Tower>().cost);
		GameObject t = (GameObject)Instantiate(NextLevel, transform.position, transform.rotation);
		gameObject.SetActive(false);
		Destroy(gameObject);
		return t;
	}
}
