// Stand-in for the Unity engine (objects, components, messages, coroutines): a plain replacement, not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if(this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool x = a, y = b; return x && y ? ReferenceEquals(a, b) : x == y; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			Component part = original as Component;
			GameObject source = part ? part.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(map, null);
			copy.name = source.name + "(Clone)";
			foreach(var pair in map)
				if(pair.Value is Component c && !(c is Transform))
					for(Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if(f.GetValue(c) is Object o && map.TryGetValue(o, out Object mine)) f.SetValue(c, mine);
			if(position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			Player.Wake(copy.Tree());
			return part ? map[part] : copy;
		}

		public static void Destroy(Object obj) { if(obj) Player.destroyQueue.Add(obj); }
		public static void DestroyImmediate(Object obj) { if(obj) obj.DestroyNow(); }
		/// <summary>
		/// This does nothing here. In Unity it keeps the object alive through a scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
		internal virtual void DestroyNow() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		bool activeSelf = true;
		public int layer;
		/// <summary>
		/// Any string is accepted here, whereas Unity throws when a tag that is not defined is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			scene.Add(this);
		}

		public bool active {
			get { return activeSelf; }
			set { activeSelf = value; if(value) Player.Wake(new[] { this }); }
		}

		public void SetActiveRecursively(bool state) {
			foreach(GameObject go in Tree()) go.activeSelf = state;
			if(state) Player.Wake(Tree());
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			// As Unity's serializer does, a public GUIStyle field is never null.
			foreach(FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if(f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
			c.gameObject = this;
			components.Add(c);
			Player.Wake(new[] { this });
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public Component[] GetComponentsInChildren(Type type) {
			var found = new List<Component>();
			// Only each object's own flag is checked here, so a component under an inactive parent
			// is still found. Unity skips objects that are not active in the hierarchy.
			foreach(GameObject go in Tree()) if(go.active) found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			return found.ToArray();
		}
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GameObject gameObject { get { return this; } }

		public void SendMessage(string method) { Player.Send(this, method, null, false); }
		public void SendMessage(string method, object value) { Player.Send(this, method, value, true); }
		public void BroadcastMessage(string method) { Broadcast(method, null, false); }
		public void BroadcastMessage(string method, object value) { Broadcast(method, value, true); }
		void Broadcast(string method, object value, bool hasValue) {
			foreach(GameObject go in Tree()) if(go.active && !go.destroyed) Player.Send(go, method, value, hasValue);
		}

		internal List<GameObject> Tree() {
			var all = new List<GameObject> { this };
			for(int i = 0; i < all.Count; i++) foreach(Transform t in all[i].transform.children) all.Add(t.gameObject);
			return all;
		}

		internal void MarkAsset() { foreach(GameObject go in Tree()) { go.isAsset = true; scene.Remove(go); } }

		internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent) {
			var copy = new GameObject(name) { layer = layer, tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.SetParent(parent, transform.localPosition);
			foreach(Component c in components) {
				if(c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				// Every field is copied here, private ones too, whereas Unity's Instantiate copies
				// only serialized fields.
				for(Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if(f.DeclaringType != typeof(MonoBehaviour)) f.SetValue(cc, f.GetValue(c));
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach(Transform child in transform.children) child.gameObject.CloneTree(map, copy.transform);
			return copy;
		}

		internal override void DestroyNow() {
			foreach(GameObject go in Tree()) {
				go.destroyed = true;
				foreach(Component c in go.components) c.destroyed = true;
				scene.Remove(go);
			}
			if(transform.parent) transform.parent.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		internal override void DestroyNow() { destroyed = true; gameObject.components.Remove(this); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Only the parent's position is added here. Parent rotation and scale are ignored, and
			// rotation is not relative to the parent, unlike Unity, where a child follows its
			// parent's whole transform.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, position); }
		}

		internal void SetParent(Transform value, Vector3 worldPosition) {
			if(parentTransform) parentTransform.children.Remove(this);
			parentTransform = value;
			if(value) {
				value.children.Add(this);
				if(value.gameObject.isAsset) gameObject.MarkAsset();
			}
			position = worldPosition;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;
		internal bool awoken, started;
		internal List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine) {
			// This returns nothing here, whereas Unity's StartCoroutine returns a Coroutine.
			if(Player.Step(routine)) routines.Add(routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds, until = -1;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here. Unity adds the required component when this class is added.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
