/*
 * Builds an explosion out of child effects. Start instantiates the Plane prefab once for each
 * enabled fireball, shadow or wind flag, and RingWaveModel for the ring wave. It adds the matching
 * animation component, parents the copy here, and passes in duration, size, color and a random
 * rotation. The shown child components destroy themselves when their timers run out, and Update
 * then removes this root.
 */
using UnityEngine;

[AddComponentMenu ("Project/Detonator/ExplEffect")]
public class ExplEffect : MonoBehaviour {

	public bool FireBallA = false;
	public bool FireBallB = false;
	public bool FireShadowA = false;
	public bool Wind = false;
	public bool RingWave = false;

	public GameObject RingWaveModel;
	public GameObject Plane;
	public double Duration = 1.0d;
	public double Size = 1.0d;
	public double offsetZ = 2.0d;
	public double PlaneSize = 1.0d;
	public double RingWaveSize = 1.0d;

	GameObject planeFireballA = null;
	GameObject planeFireballB = null;
	GameObject planeWind = null;
	GameObject planeFireShadowA = null;
	GameObject modelRingWave = null;

	public Color Color = new Color(1f, 0.423f, 0f, 0.5f);
	public Color ColorRingWave = new Color(0f, 1f, 0f, 1f);
	public Color ColorSadow = new Color(0.1f, 0.1f, 0.1f, 0.6f);

	void Start () {
		if (FireBallA) {
			CreateFireBallA ();
		}
		if (FireBallB) {
			CreateFireBallB ();
		}
		if (FireShadowA) {
			CreateFireShadowA ();
		}
		if (Wind) {
			CreateWind ();
		}
		if (RingWave) {
			CreateRingWave ();
		}
	}

	/// <summary>
	/// Runs every frame: with zero children the root is destroyed at once, unless an AudioSource is
	/// still playing, so a sound can outlive the visuals; with no flags set, it goes on the first
	/// frame.
	/// </summary>
	void Update () {
		if (transform.childCount <= 0) {
			AudioSource audio = GetComponent<AudioSource>();
			if (audio == null ) {
				Destroy(gameObject);
			} else {
				if (!audio.isPlaying) {
					Destroy(gameObject);
				}
			}
		}
	}

	void CreateFireBallA () {
		planeFireballA = (GameObject)Instantiate (Plane);
		planeFireballA.layer = gameObject.layer;
		FireBallA fireBallA = planeFireballA.AddComponent<FireBallA>();
		planeFireballA.transform.parent = transform;
		// The offset is on the local Y axis and scaled by Size, so offsetZ 2 and Size 1 put the
		// plane 2 units up.
		planeFireballA.transform.localPosition = new Vector3(0f, (float)(offsetZ*Size), 0f);
		fireBallA.color = Color;
		fireBallA.duration = Duration;
		fireBallA.scale = (float)(Size * PlaneSize);
		// Random.value lies between 0 and 1, and the child adds it to its angle in degrees.
		fireBallA.rotation = Random.value;
	}

	void CreateFireBallB () {
		planeFireballB = (GameObject)Instantiate (Plane);
		planeFireballB.layer = gameObject.layer;
		FireBallB fireBallB = planeFireballB.AddComponent<FireBallB>();
		planeFireballB.transform.parent = transform;
		// Sits 10% higher than fireball A: offsetZ 2 and Size 1 give 2.2.
		planeFireballB.transform.localPosition = new Vector3(0f, (float)(offsetZ*1.1*Size), 0f);
		fireBallB.color = Color;
		fireBallB.duration = Duration;
		// Starts at 40% of fireball A's scale, so Size 1 and PlaneSize 1 give 0.4.
		fireBallB.scale =(float)(Size * PlaneSize)*0.4f;
		fireBallB.rotation = Random.value; 
	}
	void CreateFireShadowA () {
		planeFireShadowA = (GameObject)Instantiate (Plane);
		planeFireShadowA.layer = gameObject.layer;
		FireShadow fireShadow = planeFireShadowA.AddComponent<FireShadow>();
		planeFireShadowA.transform.parent = transform;
		// Half of fireball A's height, the same height used by the wind and the ring wave.
		planeFireShadowA.transform.localPosition = new Vector3(0f, (float)(offsetZ*0.5*Size), 0f);
		fireShadow.color = ColorSadow;
		fireShadow.duration = Duration;
		fireShadow.scale =(float)(Size * PlaneSize)*0.4f;
		fireShadow.rotation = Random.value; 
	}

	void CreateWind () {
		planeWind = (GameObject)Instantiate (Plane);
		planeWind.layer = gameObject.layer;
		WindEffect windEffect = planeWind.AddComponent<WindEffect>();
		planeWind.transform.parent = transform;
		planeWind.transform.localPosition = new Vector3(0f, (float)(offsetZ*0.5*Size), 0f);
		// The wind is tinted with the ring wave color, not the fireball color.
		windEffect.color = ColorRingWave;
		windEffect.duration = Duration;
		windEffect.scale =(float)(Size * PlaneSize)*0.4f;
		windEffect.rotation = Random.value; 
	}

	void CreateRingWave () {
		// Without a model the ring wave is skipped and nothing else changes.
		if (RingWaveModel == null) {
			return;		
		}
		modelRingWave = (GameObject)Instantiate (RingWaveModel);
		RingWave ringWave = modelRingWave.AddComponent<RingWave>();
		modelRingWave.transform.parent = transform;
		modelRingWave.transform.localPosition = new Vector3(0f, (float)(offsetZ*0.5*Size), 0f);
		// The ring expands over half the explosion duration, so Duration 1 gives 0.5 seconds.
		ringWave.duration = Duration * 0.5;
		ringWave.scale = (float)(Size) * (float)(RingWaveSize);
		ringWave.rotation = Random.value; 
		ringWave.color = ColorRingWave;
	}
}
