/*
 * Stands in for the Unity engine: objects, game objects, components and transforms.
 * A destroyed object compares equal to null and converts to false, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			if (!(o is null))
				Engine.destroyQueue.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			go.kept = true;
		}

		/// <summary>
		/// Copies a GameObject with its children and components. Fields are copied, and references
		/// that point inside the copied hierarchy point into the copy. Awake runs at once.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Engine.defer++;
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			Engine.defer--;
			copy.name = source.name + "(Clone)";
			// The rotation argument is never applied here, whereas Unity gives the copy that
			// rotation.
			copy.transform.position = position;
			Engine.AwakeTree(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				// Every instance field is copied, private and non-serialized ones too, while Unity
				// copies only the fields it serializes.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					// A Material field gets a new Material holding only the texture and its
					// offset, where Unity keeps the reference to the same material asset.
					if (value is Object o && map.ContainsKey(o))
						value = map[o];
					else if (value is Material m)
						value = new Material { mainTexture = m.mainTexture, mainTextureOffset = m.mainTextureOffset };
					else if (value is Object[] array)
					{
						Object[] copied = (Object[])array.Clone();
						for (int i = 0; i < copied.Length; i++)
							if (!(copied[i] is null) && map.ContainsKey(copied[i]))
								copied[i] = map[copied[i]];
						value = copied;
					}
					f.SetValue(to, value);
				}
			}
			Behaviour b = to as Behaviour;
			if (b != null)
				b.awoken = b.started = false;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool kept;
		internal bool asset;
		internal List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !root.asset; } }
		internal GameObject root { get { return transform.parent is null ? this : transform.parent.gameObject.root; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value && Engine.defer == 0)
				Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (Engine.defer == 0)
				Engine.AwakeTree(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Engine.behaviours.Add((MonoBehaviour)c);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// Inactive children are searched as well, while Unity's GetComponentInChildren with no
			// argument skips inactive objects.
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Active objects only, as in Unity.</summary>
		public static GameObject Find(string name)
		{
			// Only an exact name matches here; Unity also accepts a slash-separated path.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.inScene && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string is accepted and an undefined one yields an empty array, unlike Unity,
			// which throws.
			return Engine.objects.FindAll(go => go.tag == tag && go.inScene && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs on scaled time; it fires even while the object is inactive.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, at = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Call co = new Engine.Call { target = this, routine = routine };
			Engine.coroutines.Add(co);
			Engine.Resume(co);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (!(parentTransform is null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null))
					value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// Only the parent's position is added, ignoring its rotation and scale, which Unity
			// applies.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		/// <summary>Finds a direct child by name, inactive ones too.</summary>
		public Transform Find(string name)
		{
			// A slash-separated path never matches here, unlike Unity, which walks it down the
			// hierarchy.
			foreach (Transform child in children)
				if (child.gameObject.name == name && !child.destroyed)
					return child;
			return null;
		}

		public void Translate(Vector3 translation)
		{
			// Moves along world axes, whereas Unity's Translate with no space argument moves along
			// the object's own rotated axes.
			position += translation;
		}
	}

	public class HideInInspector : Attribute { }
}
