// Stand-in for the engine (UnityEngine 4.x), not the engine itself: objects, components and the
// scripts' base class, with what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int count;
		[NonSerialized] internal int id = ++count;
		[NonSerialized] internal bool destroyed;
		public string name = "";

		public static Object Instantiate(Object original) {
			return Scene.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject g = (GameObject)Scene.Clone(original);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Scene.Live<T>().ToArray();
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj) Scene.doomed.Add(obj);
		}

		// A destroyed object equals null and tests false, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !(o is null) && !o.destroyed;
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public new string name { get { return go.name; } set { go.name = value; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }

		public T GetComponent<T>() where T : Component {
			return go.GetComponent<T>();
		}

		internal virtual void Cloned() {
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		[NonSerialized] internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool inScene = true;
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// A new object stands in the scene; Scene.Prefab takes it out.
		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Scene.objects.Add(this);
		}

		/// <summary>
		/// In this stub SetActive only sets the flag. Unity also sends OnEnable or OnDisable to the
		/// object's components.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component {
			Component c = Attach(typeof(T));
			if (inScene) Scene.Send(c, "Awake");
			return (T)c;
		}

		// Public array fields start empty, not null, as the engine leaves them.
		internal Component Attach(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		/// <summary>
		/// In this stub a tag that is not defined gives an empty array. Unity throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Scene.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}
}
