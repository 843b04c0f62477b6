/*
 * Draws a beam from FromObject to ToObject, or toward targetPoint if no target is found. When live
 * runs out, the beam destroys itself and damages the enemy at its end. Once it has a target, it
 * clones itself toward the nearest enemy within Range that is not already in the chain. Each clone
 * gets one fewer link in len, and parent links let parentest skip enemies already hit.
 */
using UnityEngine;


public class ChainArc : Weapon {

    public GameObject FromObject;
    public GameObject ToObject;
    public Vector3 targetPoint;
    public float Range;

    public float live = 0.1f;
    public int len = 3;

    public AudioClip[] audioEffect;
    
    public ChainArc parent;

    private bool asActive = false;

	void Start () {
        // Child 0 stays hidden until Update has placed and scaled the beam, and then Update turns
        // it back on.
        GameObject capsule = transform.GetChild(0).gameObject;
        capsule.SetActive(false);

        if (audioEffect.Length > 0) {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            int index = Random.Range(0, audioEffect.Length);
            print(index);
            source.clip = audioEffect[index];
            source.Play();
        }

	}
	
	void Update () {
        if (FromObject == null) {
            FromObject = this.gameObject;
        }

        // The ray reaches at most 100 units, using layer mask 256. If it hits nothing, the beam
        // ends at targetPoint itself.
        if (ToObject == null) {
            Ray ray = new Ray(transform.position, targetPoint - transform.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f, 256)) {
                ToObject = hit.transform.gameObject;
            }
        }

        Vector3 toPoss = targetPoint;
        if (ToObject != null) {
            toPoss = ObjectPos(ToObject);
        }

        Vector3 fromPoss = ObjectPos(FromObject);


        transform.position = fromPoss;
        transform.LookAt(toPoss);
        // The length is measured from FromObject's transform position, not from fromPoss. The z
        // scale is length times 0.025, so 40 units gives 1.
        Vector3 p = toPoss - FromObject.transform.position;
        float size = p.magnitude * 0.025f;
        transform.localScale = new Vector3(0.025f,0.025f,size);

        live -= Time.deltaTime;
        // Destroy is deferred to the end of the frame, so the damage call and the rest of this
        // Update still run.
        if (live < 0) {
            Destroy(this.gameObject);
            Enemy lastEnemy = Weapon.getEnemy(ToObject);
            damageEnemy(lastEnemy);
        }

        GameObject capsule = transform.GetChild(0).gameObject;
        // asActive makes next run at most once per arc, on the first frame that has a target.
        if (ToObject != null && !asActive) {
            next();
            asActive = true;
        }
        capsule.SetActive(true);

	}

    private Vector3 ObjectPos(GameObject obj) {
        Enemy enemy = obj.GetComponent<Enemy>();
        if(enemy != null) {
            return enemy.GetCenter();
        }
        return obj.transform.position;
    }

    public override void setTo(Vector3 to) {
        this.targetPoint = transform.position + to;
    }

    public override void setRange(float Range) {
        this.Range = Range;
    }

    private void next() {
        // len counts the links still allowed. With len 3, the clones get len 2, 1 and 0, so three
        // more arcs follow the first.
        if (len <= 0) return;

        GameObject newEnemy = findEnemy(Range,ObjectPos(ToObject));
        if (newEnemy == null) return;
        // The clone starts where this arc ends and keeps this Range. Its parent link lets
        // findEnemy exclude every target earlier in the chain.
        GameObject newObject = (GameObject)Instantiate(this.gameObject);
        ChainArc g = newObject.GetComponent<ChainArc>();
        g.len = this.len -1;
        g.FromObject = ToObject;
        g.parent = this;
        g.setRange(this.Range);
        g.ToObject = newEnemy;
    }

    /// <summary>
    /// Walks up the parent links and returns true if obj is the target of this arc or of any
    /// earlier one.
    /// </summary>
    public bool parentest(GameObject obj) {
        if (this.ToObject == obj) return true;
        if (parent == null) return false;
        return parent.parentest(obj);
    }

    protected GameObject findEnemy(float range, Vector3 position) {
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        // Squared distances avoid a square root. range2 shrinks to the best match so far, so the
        // nearest enemy in range wins. For example, range 5 starts at 25, and an enemy at distance
        // 3 lowers it to 9.
        float range2 = range * range;
        GameObject target = null;
        for (int i = 0; i < enemys.Length; i++) {
            if (parentest(enemys[i])) continue;

            Enemy enemy = enemys[i].GetComponent<Enemy>();
            Vector3 p = ObjectPos(enemys[i]) - position;
            if (enemy != null) {
                p = enemy.GetCenter() - position;
            }

            float p2 = p.sqrMagnitude;
            if (p2 <= range2) {
                range2 = p2;
                target = enemys[i];
            }
        }

        return target;
    }

}
