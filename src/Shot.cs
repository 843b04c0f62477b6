/*
 * Base for pooled shot objects. CreateList reuses the last object in the given list, detaching,
 * reactivating and Reset-ing it, and instantiates the prefab only when the list is empty.
 */
using UnityEngine;
using System.Collections;

public class Shot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public virtual void Reset() {

	}

	public virtual GameObject Create(GameObject obj) {
		return (GameObject)Instantiate(obj);
	}

	public static GameObject CreateList<T>(GameObject obj, ArrayList list) where T : Shot {
		if(list.Count>0) {
			GameObject go = (GameObject)list[list.Count-1];
			list.RemoveAt(list.Count-1);
			go.transform.parent = null;
			go.SetActive(true);
			T t = go.GetComponent<T>();
			t.Reset();
			return go;
		} else
			return (GameObject)Instantiate(obj);
	}

	public virtual void Temp(GameObject obj) {
		Destroy(obj);
	}
	
}
