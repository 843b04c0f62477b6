/*
 * Animates the second fireball plane like the first kind. Start builds the same hot-to-cold color
 * ramp and an additive material, but shows the left half of the fireball texture. Each Update
 * advances a timer, blends the tint along the ramp and grows the plane by up to 20%. It turns the
 * plane in the opposite direction and finally destroys both the object and its material.
 */
using UnityEngine;

[AddComponentMenu ("Project/Detonator/FireBallB")]
public class FireBallB : MonoBehaviour {

	public double duration = 1.0f;
	public float scale = 1f;
	public Color color = Color.white;
	
	private Color[] colorAnimation = new Color[5];	
	public float rotation;
	public double timer;
	
	void Start () {
		Color colorHot = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		Color colorMedium = new Color(0.6f, 0.15f, 0.15f, 0.3f);
		Color colorCold = new Color(0.1f, 0.2f, 0.45f, 0.0f);
		colorAnimation[0] = Color.Lerp (color, colorHot, 0.8f);
		colorAnimation[1] = Color.Lerp (color, colorHot, 0.5f);
		colorAnimation[2] = color;
		colorAnimation[3] = Color.Lerp (color, colorMedium, 0.7f);
		colorAnimation[4] = colorCold;
		transform.localScale = new Vector3 (scale, scale, scale);
		renderer.material = new Material (Shader.Find ("Particles/Additive"));
		Texture2D texture = Resources.Load ("Detonator/Textures/Fireball") as Texture2D;
		renderer.material.SetColor("_TintColor", color);
		renderer.material.mainTexture = texture;
		renderer.material.mainTextureScale = new Vector2(0.5f, 1.0f);
		// Zero offset with half-width scale shows the left half, the other half from the one
		// fireball A uses.
		renderer.material.mainTextureOffset = new Vector2(0.0f, 0.0f);
	}	
	
	void Update () {
		timer += Time.deltaTime;
		float percentTime = (float)(timer / duration);
		// Each quarter of the duration is one ramp segment: 0.3 gives 1.2, meaning entry 1 blended
		// 20% toward entry 2.
		int indCol = (int)(Mathf.Floor(percentTime * 4.0f));
		float coef = (percentTime * 4.0f) - indCol;
		Color c;
		// After the duration, index 4 or more falls back to the cold color, so there is no read
		// past the array.
		if (indCol > 3) {
			c = colorAnimation[4];
		} else {	
			c = Color.Lerp (colorAnimation[indCol], colorAnimation[indCol + 1], coef);
		}
		renderer.material.SetColor("_TintColor", c);
		// With scale 0.4 the plane ends at 0.48, 20% larger.
		float s = scale+scale*percentTime*0.2f;
		transform.localScale = new Vector3(s, s, s);
		// Subtracting makes this plane turn opposite to fireball A.
		transform.rotation = Quaternion.AngleAxis(rotation - percentTime*10, Vector3.up);
		if (timer > duration) {
			Destroy(renderer.material);
			Destroy(gameObject);
		}
	}
}
