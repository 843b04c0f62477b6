using UnityEngine;

public class KeyBack : MonoBehaviour {

	public GlobalAction GB;
	public Transform ActionMenu;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the action menu and resumes game time.
	/// </summary>
	void OnMouseDown() {
		ActionMenu.gameObject.SetActive(false);
		GlobalAction.Play();
	}
}
