/*
 * Animates an alpha-blended smoke plane that grows to four times its scale while its tint alpha
 * fades to zero over the duration, then destroys the plane and its material.
 */
using UnityEngine;

[AddComponentMenu ("Project/Detonator/FireShadow")]
public class FireShadow : MonoBehaviour {
	
	public double duration = 1.0f;
	public float scale = 1f;
	public Color color = Color.white;
	
	
	public float rotation;
	public double timer;
	
	void Start () {
		renderer.material = new Material (Shader.Find ("Particles/Alpha Blended"));
		Texture2D texture = Resources.Load ("Detonator/Textures/Smoke") as Texture2D;
		renderer.material.SetColor("_TintColor", color);
		renderer.material.mainTexture = texture;
		renderer.material.mainTextureScale = new Vector2(0.5f, 1.0f);
		renderer.material.mainTextureOffset = new Vector2(0.0f, 0.0f);
	}	
	
	void Update () {
		timer += Time.deltaTime;

		float percentTime = (float)(timer / duration); 


		// At the end s is four times scale; scale 0.4 ends at 1.6; the first Update sets the size,
		// since Start does not.
		float s = scale+scale*percentTime*3f;
		transform.localScale = new Vector3(s, s, s);
		transform.rotation = Quaternion.AngleAxis(rotation - percentTime*10, Vector3.up);

		Color c2 = renderer.material.GetColor ("_TintColor");
		// Alpha falls linearly from color.a to zero, while RGB keep whatever the material holds.
		c2.a = color.a*(1f-percentTime);
		renderer.material.SetColor ("_TintColor", c2);
		if (timer > duration) {
			Destroy(renderer.material);
			Destroy(gameObject);
		}
	}
}
