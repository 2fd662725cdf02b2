// Stand-in for Unity's physics, camera, audio, light, particle, animation, GUI and UI components.
// Rendering and audio parts only hold their values; physics runs in Host.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		internal Vector3 force;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector3 force) => this.force += force;
		public void AddRelativeForce(Vector3 force) => this.force += transform.rotation * force;
		public void AddRelativeForce(float x, float y, float z) => AddRelativeForce(new Vector3(x, y, z));
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 extent => Vector3.one;
	}

	/// <summary>An axis-aligned box of size times the object's scale around its position.</summary>
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override Vector3 extent => size;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Camera : Behaviour { }

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets isPlaying, which then stays true; Unity plays the clip and clears
		/// isPlaying when it ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Light : Behaviour {
		public float intensity = 1, range = 10;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float startSpeed = 5, emissionRate = 10;
	}

	public class Animator : Behaviour {
		public Dictionary<string, float> parameters { get; private set; }
		public void SetFloat(string name, float value) => (parameters ??= new Dictionary<string, float>())[name] = value;
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction call in listeners) call(); }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Button : Behaviour {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public class Toggle : Behaviour {
		public UnityEvent onValueChanged = new UnityEvent();
		bool value = true;
		/// <summary>Changing it calls the onValueChanged listeners.</summary>
		public bool isOn {
			get => value;
			set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(); }
		}
	}
}

namespace UnityEngine.Audio {
	public class AudioMixerSnapshot : Object {
		/// <summary>The snapshot the mixer last moved to.</summary>
		public static AudioMixerSnapshot current;
		/// <summary>
		/// timeToReach is ignored and the switch is instant, whereas Unity blends to the snapshot
		/// over that many seconds.
		/// </summary>
		public void TransitionTo(float timeToReach) => current = this;
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class VignetteAndChromaticAberration : UnityEngine.Behaviour {
		public float intensity;
	}
}
