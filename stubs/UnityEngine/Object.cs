// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the hierarchy, lookups and cloning that the game's scripts rely on.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>Clones the object with its children and components; references inside the
		/// clone to parts of the original are pointed at the clone's parts.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = original.Clone(map, null);
			foreach (Component c in map.Values.OfType<Component>()) Host.Remap(c, map);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in map.Values.OfType<Component>()) Host.Call(c, "Awake");
			return clone;
		}

		public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Time.time + t));
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.Root.keep = true;
		public static T[] FindObjectsOfType<T>() => Host.Live.SelectMany(g => g.components.OfType<T>()).ToArray();
		internal Object Copy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "GameObject") {
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		void Attach(Component c) { c.gameObject = this; components.Add(c); }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			Attach(c);
			if (Host.objects.Contains(this)) Host.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

		/// <summary>A name, or a path such as "A/B" from an object down through its children.</summary>
		public static GameObject Find(string path) {
			string[] parts = path.Split('/');
			foreach (GameObject g in Host.Live.Where(g => g.name == parts[0])) {
				Transform t = g.transform;
				foreach (string part in parts.Skip(1)) t = t?.children.FirstOrDefault(c => c.name == part && c.gameObject.activeSelf);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) => Host.Live.FirstOrDefault(g => g.tag == tag);

		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Host.Call(b, methodName, value);
		}

		internal GameObject Clone(Dictionary<Object, Object> map, Transform parent) {
			var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			Transform t = go.transform, source = transform;
			map[this] = go;
			map[source] = t;
			(t.localPosition, t.localRotation, t.localScale, t.parent) = (source.localPosition, source.localRotation, source.localScale, parent);
			foreach (Component c in components.Skip(1)) {
				var copy = (Component)c.Copy();
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.children) child.gameObject.Clone(map, t);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public void StartCoroutine(string methodName, object value = null) => StartCoroutine((IEnumerator)Host.Call(this, methodName, value));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Repeat(this, methodName, Time.time + time, repeatRate));
		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>Local pose kept against the parent; world pose composes through the parents.</summary>
	public class Transform : Component {
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>Setting it keeps the local pose, so a scene is laid out in parent coordinates.</summary>
		public Transform parent {
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		internal GameObject Root => parent == null ? gameObject : parent.Root;
		internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
	}
}
