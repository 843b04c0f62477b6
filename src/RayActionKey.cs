using UnityEngine;

public class RayActionKey : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Base action for objects hit by the mouse ray; subclasses override it.
	/// </summary>
	public virtual void Click() {
		print("Base Action Click");
	}
}
