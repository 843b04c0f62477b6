/*
 * Animates a wind plane. Start sets an additive material with the wind1 texture and builds the
 * same five-step color ramp as the fireballs. Each Update grows the plane to full scale in the
 * first fifth of the duration, turns it a full circle per second, and blends its tint along the
 * ramp. After the duration it destroys the object and its material.
 */
using UnityEngine;

[AddComponentMenu ("Project/Detonator/WindEffect")]
public class WindEffect : MonoBehaviour {

	public double duration = 1.0d;
	public float scale = 1f;
	public Color color = Color.white;
	
	private Color[] colorAnimation = new Color[5];	
	public float rotation;
	public double timer;

	void Start () {
		Color colorHot = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		Color colorMedium = new Color(0.6f, 0.15f, 0.15f, 0.3f);
		Color colorCold = new Color(0.1f, 0.2f, 0.45f, 0.0f);
		renderer.material = new Material (Shader.Find ("Particles/Additive"));
		// Loaded from a different folder than the fireball textures.
		Texture2D texture = Resources.Load ("Textures/wind1") as Texture2D;
		renderer.material.SetColor("_TintColor", color);
		renderer.material.mainTexture = texture;
		renderer.material.mainTextureScale = new Vector2(1f, 1.0f);
		renderer.material.mainTextureOffset = new Vector2(0.0f, 0.0f);
		colorAnimation[0] = Color.Lerp (color, colorHot, 0.8f);
		colorAnimation[1] = Color.Lerp (color, colorHot, 0.5f);
		colorAnimation[2] = color;
		colorAnimation[3] = Color.Lerp (color, colorMedium, 0.7f);
		colorAnimation[4] = colorCold;
	}	

	void Update () {
		timer += Time.deltaTime;
		float percentTime = (float)(timer / duration);
		int indCol = (int)(Mathf.Floor(percentTime * 4.0f));
		float coef = (percentTime * 4.0f) - indCol;

		float s = scale;
		if (percentTime < 0.2f) {
				// Reaches full scale at 20% of the duration: percentTime 0.1 gives half scale.
				s = scale*percentTime*5f;
		}
		transform.localScale = new Vector3 (s, s, s);
		// The spin uses seconds, not percentTime, so the rate does not change with duration: 1.25
		// s adds 450 degrees.
		float angle = (float)(rotation + timer*360d);
		// Wraps the angle into -180..180, so 450 becomes 90.
		while (angle > 180) {
			angle -= 360;
		}
		while (angle < -180) {
			angle += 360;
		}
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);


		Color c;
		// Once the duration is over, the cold, fully transparent color is used and indCol + 1
		// stays in range.
		if (indCol > 3) {
			c = colorAnimation[4];
		} else {	
			c = Color.Lerp (colorAnimation[indCol], colorAnimation[indCol + 1], coef);
		}
		renderer.material.SetColor("_TintColor", c);
		if (timer > duration) {
			Destroy(renderer.material);
			Destroy(gameObject);
		}
	}
}
