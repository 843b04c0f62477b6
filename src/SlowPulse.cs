/*
 * Grows a sphere from nothing up to Range, fading its children's tint as it grows. Each frame it
 * slows PathEnemy objects inside the current radius. When it is full size and its AudioSource, if
 * it has one, has finished, it destroys itself.
 */
using UnityEngine;

[AddComponentMenu("Project/Weapon/Gun5")]
public class SlowPulse : Weapon {

    protected float size = 0;
    public float Range = 1.0f;
    public float Speed = 1.0f;
    public float Slow = 0.9f;
    public float timer = 1f;

	void Start () {
	
	}
	
	void Update () {
        // With Speed 1, full size is reached after one second. The clamp comes after the scale and
        // alpha are set.
        size += Speed * Time.deltaTime;
        transform.localScale = new Vector3(32f*size*Range,32f*size*Range,32f*size * Range);

        for (int i=0;i<transform.childCount;i++){
            Color c = transform.GetChild(i).renderer.material.GetColor("_TintColor");
            c.a = (1 - size);
            transform.GetChild(i).renderer.material.SetColor("_TintColor", c);
        }
        // The clamp keeps the slowing radius from ever passing Range.
        if (size > 1f) size = 1f;
        slowEnemys(Range * size);

        if (size >= 1f) {
            AudioSource source = GetComponent<AudioSource>();
            if (source == null) {
                Destroy(this.gameObject);
                return;
            }
            if (!source.isPlaying) Destroy(this.gameObject);
        }

	}

    protected void slowEnemys(float range) {
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        float range2 = range * range;
        for (int i = 0; i < enemys.Length; i++) {
            // Distance uses the enemy's transform position, not a center point. Enemies without
            // PathEnemy are skipped.
            Vector3 p = enemys[i].transform.position - this.transform.position;
            float p2 = p.sqrMagnitude;
            if (p2 <= range2) {

                PathEnemy pathEnemy = enemys[i].GetComponent<PathEnemy>();
                if (pathEnemy == null) continue;

                SlowEffect timeSlow = enemys[i].GetComponent<SlowEffect>();

                // On the first hit, the original speed goes into RestoreSpeed and is scaled, so 10
                // at Slow 0.9 becomes 9. Later hits scale RestoreSpeed instead, so repeat pulses
                // don't compound. Speed is only lowered, so a Slow of 0.5 would make it 5. The
                // timer is refreshed every frame the enemy stays in range.
                float newSpeed = Slow;
                if (timeSlow == null) {
                    timeSlow = enemys[i].AddComponent<SlowEffect>();
                    timeSlow.RestoreSpeed = pathEnemy.speed;
                    pathEnemy.speed = newSpeed * pathEnemy.speed;
                } else {
                    newSpeed = timeSlow.RestoreSpeed * newSpeed;
                    if (newSpeed < pathEnemy.speed) pathEnemy.speed = newSpeed;
                }
                timeSlow.timer = timer;
            }
        }
    }

    public override void setRange(float range) {
        Range = range;
    }
    public override void setSpeed(float speed) {
        Speed = speed;
    }
    public override void setSlow(float slow) {
        Slow = slow;
    }
    public override void TimeSlow(float time) {
        timer = time;
    }



}
