/*
 * Delete button: its children are shown only while GlobalAction has a selection, and a click
 * destroys the selected object if it carries a Tower component.
 */
using UnityEngine;

public class KeyDestroy : MonoBehaviour {

	public GlobalAction GB;
	public TextMesh Text;
	public Color color;

	// Use this for initialization
	void Start () {
		if(Text!=null) Text.renderer.material.color = color;
	}
	
	// Update is called once per frame
	void Update () {
		bool act = false;
		if(GB!=null) if(GB.SelBuild!=null) act = true;
		for(int i=0;i<transform.childCount;i++) {
			GameObject o = transform.GetChild(i).gameObject;
			o.SetActive(act);
		}
	}

	void OnMouseDown() {
		if(GB==null) return;
		if(GB.SelBuild==null) return;
		Tower t = GB.SelBuild.GetComponent<Tower>();
		if(t!=null) Destroy(GB.SelBuild);
	}
}
