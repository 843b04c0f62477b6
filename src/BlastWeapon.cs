/*
 * Calls damageEnemys once, on the first Update, with Range. setRange rescales Expl, and does
 * nothing while Expl is unset.
 */
using UnityEngine;

[AddComponentMenu("Project/Weapon/Gun7")]
public class BlastWeapon : Weapon {

    public float Range = 0.5f;

    public ExplEffect Expl;

    private bool damaged;

    void Start()
    {

    }

    public override void setRange(float range){
        if (Expl == null)
            return;
        Range = range;
        // For example, range 0.5 gives PlaneSize 100, RingWaveSize 200 and Duration 0.5.
        Expl.PlaneSize = 200f * range;
        Expl.RingWaveSize = 400f * range;
        Expl.Duration = range;
    }

    void Update()
    {
        if (!damaged)
        {
            damageEnemys(Range,0.5f);
            damaged = true;
        }
    }

}
