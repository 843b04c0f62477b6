/*
 * Deactivates objects, stores them in a caller's list, and parents them under the container
 * registered in Start.
 */
using UnityEngine;
using System.Collections;

public class Conteiner : MonoBehaviour {

	public static GameObject ContObj;

	private void Start () {
		ContObj = gameObject;
	}

	private void Update () {
	
	}

	public static void TempList(GameObject obj, ArrayList list) {
		obj.SetActive(false);
		list.Add(obj);
		// Until some Start has run, objects are only deactivated and listed, not reparented.
		if (ContObj != null) {
			obj.transform.parent = ContObj.transform;
		}
	}
}
