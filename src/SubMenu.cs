using UnityEngine;

public class SubMenu : MonoBehaviour {

	public Transform ActionMenu;
	public Transform Menu;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Activates ActionMenu and deactivates every other child of Menu.
	/// </summary>
	void OnMouseDown() {
		if(Menu==null) return;
		for(int i=0;i<Menu.GetChildCount();i++) {
			Transform t = Menu.GetChild(i);
			t.gameObject.SetActive(t==ActionMenu);
		}
	}
}
