// Stand-in for the Unity engine's object model: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal bool destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.Scene())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			return Clone(original, go.transform.position, go.transform.rotation);
		}

		// Copies the original's whole object with its children and components, then points every
		// reference that led inside the original at the matching part of the copy.
		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			GameObject root = CopyObject(source, null, map, copies);
			root.name = source.name + "(Clone)";
			foreach (Component c in copies) Remap(c, map);
			root.transform.position = position;
			root.transform.rotation = rotation;
			Engine.Awaken(root);
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copies)
		{
			GameObject go = new GameObject(source.name, source.transform.GetType());
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private ones included; Unity's Instantiate
				// copies only serialized fields and leaves the others at the values the component
				// starts with.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if (copy is Behaviour) ((Behaviour)copy).awoken = ((Behaviour)copy).started = ((Behaviour)copy).live = false;
				go.components.Add(copy);
				map[c] = copy;
				copies.Add(copy);
			}
			foreach (Transform child in source.transform.children.ToArray()) CopyObject(child.gameObject, go.transform, map, copies);
			return go;
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			return value;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v == null || f.FieldType.IsValueType || v is string || v is Delegate) continue;
					if (v is UnityEngine.Events.UnityEvent) {
						f.SetValue(c, Activator.CreateInstance(v.GetType()));
					} else if (v is Array) {
						Array copy = (Array)((Array)v).Clone();
						for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
						f.SetValue(c, copy);
					} else if (v is IList) {
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object o in (IList)v) copy.Add(MapValue(o, map));
						f.SetValue(c, copy);
					} else if (v is IDictionary) {
						f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
					} else {
						f.SetValue(c, MapValue(v, map));
					}
				}
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		/// <summary>Set by the host on a prefab's root: it and its children stay out of the scene.</summary>
		public bool isPrefab;

		public GameObject(string name) : this(name, typeof(Transform)) { }

		// A RectTransform among the types takes the place of the Transform, as in Unity.
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type transformType = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform);
			transform = (Transform)Activator.CreateInstance(transformType);
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in types)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } internal set { activeSelf_ = value; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelf_) return false;
				Transform p = transform.parent;
				return p == null ? !isPrefab : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf_) return;
			if (value) {
				activeSelf_ = true;
				Engine.Awaken(this);
			} else {
				Engine.Disable(this);
				activeSelf_ = false;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading && activeInHierarchy) Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T) found.Add(c as T);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessageUpwards(string methodName)
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessageUpwards(string methodName) { gameObject.SendMessageUpwards(methodName); }

		// Unity 4's shortcuts to the object's other components.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parent_; }
			set {
				// Re-parenting keeps localPosition and localRotation, so the world pose moves with
				// the new parent; Unity's parent setter keeps the world pose and changes the local
				// values instead.
				if (parent_ != null) parent_.children.Remove(this);
				parent_ = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// The parents' localScale is never applied: a child at localPosition (1, 0, 0) under a
			// parent scaled by 2 sits 1 unit from it here, where Unity puts it 2 units away.
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
			set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { if (value.sqrMagnitude > 1e-8f) rotation = Quaternion.LookRotation(value); }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		internal bool enabled_ = true, awoken, started, live;

		public bool enabled
		{
			get { return enabled_; }
			set {
				enabled_ = value;
				if (this is MonoBehaviour && awoken && live != value && gameObject.activeInHierarchy) {
					live = value;
					Engine.Call((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.Step(c);
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}

		public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true; }

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time });
		}

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}
}
