// Stand-in for the engine (UnityEngine 4.x), not the engine itself: materials, renderers, text, sound
// and animation keep their state; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Shader : Object {
		public static Shader Find(string name) {
			return new Shader { name = name };
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	// Colours are kept by property name; color is "_Color".
	public class Material : Object {
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) {
			this.shader = shader;
		}

		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string propertyName) {
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color();
		}

		public void SetColor(string propertyName, Color color) {
			colors[propertyName] = color;
		}
	}

	// material is this renderer's own copy.
	public class Renderer : Component {
		Material own;

		public Material material { get { return own ?? (own = new Material((Shader)null)); } set { own = value; } }

		internal override void Cloned() {
			if (own is Material m) own = new Material(m);
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioClip : Object {
		public float length;
	}

	// Plays for its clip's length after Play, or from Awake when playOnAwake.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool playOnAwake = true;
		float end;

		public bool isPlaying { get { return Time.realtimeSinceStartup < end; } }

		public void Play() {
			end = clip ? Time.realtimeSinceStartup + clip.length : 0;
		}

		void Awake() {
			if (playOnAwake && clip) Play();
		}
	}

	public class AnimationState {
		public float weight;
		public float speed = 1;
		internal float target, fade;
	}

	// States are made on first use; Blend moves a state's weight to its target over fadeLength.
	public class Animation : Behaviour {
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public void Blend(string animation, float targetWeight = 1, float fadeLength = 0.3f) {
			AnimationState s = this[animation];
			s.target = targetWeight;
			s.fade = Math.Max(fadeLength, 1e-6f);
		}

		void Update() {
			foreach (AnimationState s in states.Values) {
				float step = Time.deltaTime / s.fade;
				s.weight += Math.Max(-step, Math.Min(step, s.target - s.weight));
			}
		}
	}
}
