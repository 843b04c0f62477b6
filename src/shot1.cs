/*
 * A pooled shot effect. Start builds a five-key color ramp and one additive material for the child
 * renderers. Update moves the tint along the ramp over Live seconds, then hands the object back to
 * TempList. Create draws instances from that list, and Reset restores the timer and scale for
 * reuse.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Project/Weapon/Shot1")]
public class shot1 : Shot {

    public Texture2D[] textures;

    public float Live = 1;
    public float scale = 1;
    public Color color = Color.white;

    private float duration;
    private Material mat;

    private Color[] colorAnimation = new Color[5];


    /// <summary>
    /// Static, so every shot1 instance shares one pool.
    /// </summary>
    protected static ArrayList TempList = new ArrayList();

	void Start () {
        duration = Live;

        Color c1 = new Color(1f,1f,1f,0.5f);
        Color c2 = new Color(0.6f,0.15f,0.15f,0.3f);
        Color c3 = new Color(0.1f,0.2f,0.45f,0f);

        colorAnimation[0] = Color.Lerp(color,c1,0.8f);
        colorAnimation[1] = Color.Lerp(color,c1,0.5f);
        colorAnimation[2] = color;
        colorAnimation[3] = Color.Lerp(color,c2,0.7f);
        colorAnimation[4] = c3;

        transform.localScale = new Vector3(scale,scale,scale); 

        // One material is made for each instance and shared by all its child renderers, so a
        // single SetColor tints them all.
        mat = new Material(Shader.Find("Particles/Additive"));

        Texture2D texture = null;
        if(textures.Length > 0)
            texture = textures[Random.Range(0, textures.Length)];
        mat.SetColor("_TintColor", color);
        mat.mainTexture = texture;
        mat.mainTextureScale  = new Vector2(1f,1f); 
        mat.mainTextureOffset = new Vector2(0f, 0f); 
        
        for(int i=0;i<transform.childCount;i++){
            if(transform.GetChild(i).renderer != null)
                transform.GetChild(i).renderer.material = mat;
        }
  
	}
	
	void Update () {
        duration -= Time.deltaTime;

        // m goes from 0 to 1 over Live, and index picks one of four ramp segments. With Live 1 and
        // 0.3 s elapsed, m is 0.3 and 4m is 1.2. That gives index 1, and the color is 20% of the
        // way from key 1 to key 2.
        float m = 1 - duration / Live;

        int index = (int)Mathf.Floor(m*4f);
        float diff = m * 4f - index;
 
        Color c;
        // Once m reaches 1, index is 4 or more, and the final key is used.
        if (index > 3) {
            c = colorAnimation[4];
        } else {
            c = Color.Lerp(colorAnimation[index], colorAnimation[index + 1], diff);
        }

        mat.SetColor("_TintColor", c);


        if (duration < 0)
        {
            Temp(this.gameObject);
        }
	}

    /// <summary>
    /// Start does not run again on reuse, so the ramp, material and chosen texture carry over. Only
    /// the timer and scale are restored.
    /// </summary>
    public override void Reset(){
        duration = Live;
        transform.localScale = new Vector3(scale,scale,scale);
    }

    public override GameObject Create(GameObject obj) {
        return CreateList<shot1>(obj, TempList);
    }

    public override void Temp(GameObject obj) {
        Conteiner.TempList(obj, TempList);
    }
}
