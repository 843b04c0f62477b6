/*
 * Upgrade button: its children are visible only when the selected object's Tower reports
 * CanUpgrade. A click upgrades it and moves the selection to the returned object, so the panel
 * follows the new tower.
 */
using UnityEngine;

public class KeyUpgrade : MonoBehaviour {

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
		if(GB!=null) if(GB.SelBuild!=null) {
			Tower t = GB.SelBuild.GetComponent<Tower>();
			act = t.CanUpgrade();
		}
		for(int i=0;i<transform.childCount;i++) {
			transform.GetChild(i).gameObject.SetActive(act);
		}
	}

	void OnMouseDown() {
		if(GB==null) return;
		if(GB.SelBuild==null) return;
		Tower t = GB.SelBuild.GetComponent<Tower>();
		if(t.CanUpgrade()) {
			GameObject sb = t.Upgrade();
			if(sb!=null) GB.SelBuild = sb;
		}
	}
}
