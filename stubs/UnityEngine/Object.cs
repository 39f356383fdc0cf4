// Stand-in for UnityEngine.Object, GameObject and Component: names, hierarchy, components, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's object model with plain managed objects. A destroyed flag makes == and bool
	/// treat an object as null, and destruction is queued on EngineLoop. In-scene roots sit in a
	/// static list that the Find calls walk. Instantiate copies a GameObject tree and remaps
	/// references inside it. HideFlags has only three values and no Flags attribute, unlike Unity's
	/// bit-flag enum.
	/// </summary>
	public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;
		internal bool destroyPending;
		public string name { get; set; }
		public HideFlags hideFlags { get; set; }

		public Object() { name = ""; }

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : (!IsNull(b) && ReferenceEquals(a, b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) { EngineLoop.DestroyLater(obj, t); return; }
			obj.destroyPending = true;
			EngineLoop.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// Unity accepts only root GameObjects, or components on them, and warns otherwise.
			// This stub instead marks the root of whatever hierarchy the target sits in.
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static Object Instantiate(Object original) { return Instantiate(original, null, false); }
		public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, null, false, go => { go.transform.position = position; go.transform.rotation = rotation; });
		}

		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
		{
			return Clone(original, parent, worldPositionStays, null);
		}

		static Object Clone(Object original, Transform parent, bool worldStays, Action<GameObject> place)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null)
			{
				// MemberwiseClone also copies the readonly id, so such a copy returns the
				// original's GetInstanceID and hash code. Unity gives every clone a new instance
				// ID.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>();
			GameObject clone = source.CloneTree(map, null);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			if (parent != null) clone.transform.SetParent(parent, worldStays);
			if (place != null) place(clone);
			if (!ReferenceEquals(source.transform, clone.transform) && !source.isAsset && parent == null && worldStays)
			{
				clone.transform.position = source.transform.position;
			}
			clone.AttachToScene();
			return original is Component ? (Object)map[original] : clone;
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			var b = from as Behaviour;
			if (b != null) ((Behaviour)to).enabled = b.enabled;
			// Every instance field below Component is copied, private and non-serialized ones
			// included. Unity copies only serialized fields.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static object MapValue(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Array array = v as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in list) copy.Add(MapValue(o, map));
				return copy;
			}
			// Other values, including lists and arrays of non-Object types, are passed by
			// reference, so the original and the clone share them. Unity deep-copies serialized
			// lists and classes.
			return v;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject root in GameObject.roots.ToList())
			{
				if (type == typeof(GameObject)) found.AddRange(root.transform.Walk(false).Select(x => (Object)x.gameObject));
				else found.AddRange(root.GetComponentsInChildren(type, false));
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool isPlaceholder;
		internal bool dontDestroy;
		internal bool inScene;
		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false) { foreach (Type t in components) AddComponent(t); }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			var t = new Transform();
			t.Attach(this);
			components.Add(t);
			if (!asset) { inScene = true; roots.Add(this); }
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get { return inScene && !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) EngineLoop.ActivationChanged(this, !was);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || typeof(RectTransform) == type)
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type r in new[] { req.m_Type0, req.m_Type1 })
				{
					if (r != null && GetComponent(r) == null) AddComponent(r);
				}
			}
			if (activeInHierarchy) EngineLoop.Awaken(c);
			return c;
		}

		internal void ReplaceTransform(Transform t)
		{
			Transform old = transform;
			t.Attach(this);
			t.CopyFrom(old);
			components[0] = t;
			Transform parent = old.parent;
			if (parent != null)
			{
				int index = old.GetSiblingIndex();
				old.AttachParent(null);
				GameObject.roots.Remove(this);
				t.AttachParent(parent);
				t.SetSiblingIndex(index);
			}
			foreach (Transform child in old.children.ToList()) child.AttachParent(t);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			// Unity returns null when no component matches. On a placeholder object, this stub
			// adds a blank component of the asked type when that type derives from one of the
			// conjured types.
			if (isPlaceholder && !type.IsAbstract && conjured.Any(t => t.IsAssignableFrom(type))) return AddComponent(type);
			return null;
		}

		// The engine parts that blank art carries (rule 4): asked for on a placeholder, a blank one is added.
		static readonly Type[] conjured = { typeof(Renderer), typeof(MeshFilter), typeof(Animator), typeof(Animation), typeof(ParticleSystem), typeof(AudioSource) };

		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return transform.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		public void SendMessage(string method) { SendMessage(method, null); }

		public void SendMessage(string method, object value)
		{
			foreach (Component c in components.ToList())
			{
				if (c is MonoBehaviour) EngineLoop.Message(c, method, value);
			}
		}

		public void BroadcastMessage(string method, object value = null)
		{
			foreach (Transform t in transform.Walk(false)) t.gameObject.SendMessage(method, value);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject root in roots.ToList())
			{
				if (!root.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					string path = name.TrimStart('/');
					int slash = path.IndexOf('/');
					if (root.name == path.Substring(0, slash))
					{
						Transform t = root.transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
					continue;
				}
				foreach (Transform t in root.transform.Walk(false))
				{
					if (t.name == name) return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		/// <summary>
		/// Unity throws for a tag that is not defined. This stub returns an empty array, so
		/// FindWithTag gives null.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return roots.ToList().SelectMany(r => r.transform.Walk(false)).Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();
		}

		internal GameObject CloneTree(Dictionary<object, object> map, Transform parent)
		{
			var copy = new GameObject(name, true) { activeSelfFlag = activeSelfFlag, tag = tag, layer = layer, isPlaceholder = isPlaceholder };
			map[this] = copy;
			if (transform is RectTransform) copy.ReplaceTransform(new RectTransform());
			copy.transform.CopyFrom(transform);
			map[transform] = copy.transform;
			if (parent != null) copy.transform.AttachParent(parent);
			foreach (Component c in components.Skip(1))
			{
				if (c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType());
				nc.Attach(copy);
				copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.CloneTree(map, copy.transform);
			return copy;
		}

		// Puts an instantiated tree into the scene and wakes it.
		internal void AttachToScene()
		{
			foreach (Transform t in transform.Walk(true))
			{
				t.gameObject.isAsset = false;
				t.gameObject.inScene = true;
			}
			if (transform.parent == null && !roots.Contains(this)) roots.Add(this);
			if (activeInHierarchy) EngineLoop.ActivationChanged(this, true);
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal bool activated;

		// Called once, when the object is first active: engine components start here (particles play on awake).
		internal virtual void Activated() { }

		internal virtual void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public new string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)transform.FindInChildren(typeof(T), includeInactive); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return transform.Walk(includeInactive).SelectMany(t => t.gameObject.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			// Inactive parents are searched too. Unity's GetComponentInParent without
			// includeInactive skips components on inactive GameObjects.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponents<T>().FirstOrDefault();
				if (c != null) return c;
			}
			return default(T);
		}

		public bool CompareTag(string t) { return owner.tag == t; }
		public void SendMessage(string method, object value = null) { owner.SendMessage(method, value); }
		public void BroadcastMessage(string method, object value = null) { owner.BroadcastMessage(method, value); }
		public override string ToString() { return (owner != null ? owner.name : "") + " (" + GetType().FullName + ")"; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// Unity's attribute also has a three-type constructor and m_Type2, but only two types fit
		/// here.
		/// </summary>
		public Type m_Type0, m_Type1;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type u) { m_Type0 = t; m_Type1 = u; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
