// Stand-in for Unity's scene and prefab files: blank objects, and serialized fields filled as a saved file would fill them (rule 5).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneFile
	{
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly string[] preferred = { "Image", "BoxCollider", "MeshRenderer" };

		// A blank placeholder object: a root when parent is null, else its child (an asset under an asset); a RectTransform when asked or under one.
		public static GameObject NewObject(string name, Transform parent, bool rect)
		{
			var go = new GameObject(name, parent != null && parent.gameObject.isAsset) { isPlaceholder = true };
			if (rect || parent is RectTransform) go.ReplaceTransform(new RectTransform());
			if (parent == null) return go;
			go.transform.AttachParent(parent);
			go.inScene = parent.gameObject.inScene;
			if (go.activeInHierarchy) EngineLoop.ActivationChanged(go, true);
			return go;
		}

		// The UI root convention: a root with a Canvas whose worldCamera is the orthographic child "UICamera" at z -10, of size 5 as the engine's default, the canvas scaled so that one of its units is a pixel.
		public static Canvas MakeCanvas(string name)
		{
			GameObject root = NewObject(name, null, true);
			var canvas = root.AddComponent<Canvas>();
			GameObject cam = NewObject("UICamera", root.transform, false);
			cam.transform.localPosition = new Vector3(0f, 0f, -10f);
			canvas.worldCamera = cam.AddComponent<Camera>();
			canvas.worldCamera.orthographic = true;
			canvas.worldCamera.orthographicSize = 5f;
			root.transform.localScale = Vector3.one * (10f / Screen.height);
			return canvas;
		}

		// Fills each null serialized Object field of the project components under the roots: a child named after the field,
		// else the one component of that type among them, else (engine types) a new blank child named after the field; assets by Resources.
		public static void Fill(params GameObject[] roots)
		{
			List<Component> pool = roots.Where(r => r != null).SelectMany(r => r.transform.Walk(true)).SelectMany(t => t.gameObject.components)
				.Where(c => !c.destroyed).ToList();
			foreach (Component c in pool.Where(c => c.GetType().Assembly != engine).ToList())
			{
				for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!Serialized(f) || !typeof(Object).IsAssignableFrom(f.FieldType) || (Object)f.GetValue(c) != null) continue;
						Object v = Value(c, f.Name, f.FieldType, pool);
						if (v != null) f.SetValue(c, v);
					}
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), true) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
				&& !f.IsDefined(typeof(HideInInspector), true);
		}

		static Object Value(Component c, string name, Type type, List<Component> pool)
		{
			Transform named = c.transform.children.FirstOrDefault(x => x.name == name);
			if (type == typeof(GameObject)) return named != null ? named.gameObject : NewObject(name, c.transform, false);
			if (!typeof(Component).IsAssignableFrom(type)) return type.IsAbstract ? null : Resources.Load(name, type);
			Component own = named == null ? null : named.gameObject.components.FirstOrDefault(x => !x.destroyed && type.IsInstanceOfType(x));
			if (own != null) return own;
			if (!typeof(Transform).IsAssignableFrom(type))
			{
				List<Component> same = pool.Where(x => x != c && type.IsInstanceOfType(x)).ToList();
				if (same.Count == 1) return same[0];
			}
			if (type.Assembly != engine || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
			Type make = type.IsAbstract ? engine.GetTypes().Where(x => x.IsPublic && !x.IsAbstract && type.IsAssignableFrom(x))
				.OrderBy(x => Array.IndexOf(preferred, x.Name) < 0).ThenBy(x => x.Name.Length).ThenBy(x => x.Name).FirstOrDefault() : type;
			if (make == null) return null;
			GameObject child = NewObject(name, c.transform, type == typeof(RectTransform));
			return typeof(Transform).IsAssignableFrom(make) ? child.transform : child.AddComponent(make);
		}
	}
}
