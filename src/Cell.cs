/*
 * Highlight marker for the hovered build cell: its children's tint alpha rises while GlobalAction
 * reports it as the current cell, and falls otherwise.
 */
using UnityEngine;

public class Cell : MonoBehaviour {
	
	public GameObject Build;
	public GlobalAction GB;

	public Vector3 position;
	private float colora;
	public float glowSpeed = 3f;

	private void Start () {
	}
	
	private void Update () {
		if(GB==null) return;
		if(!GB.IsCell(gameObject)) {
			colora -= Time.deltaTime * glowSpeed;
		} else {
			colora += Time.deltaTime* glowSpeed;
			if(colora > 1) colora = 1;
		}
		for(int i=0;i<transform.childCount;i++) {
			Material m = transform.GetChild(i).renderer.material; 
			Color c = m.GetColor("_TintColor");
			c.a = colora;
			m.SetColor("_TintColor", c);
		}
		// Alpha has no lower clamp, because a negative alpha destroys the marker instead.
		if(colora < 0) Destroy(gameObject);
	}
	
	private void OnMouseDown () {

	}
}
