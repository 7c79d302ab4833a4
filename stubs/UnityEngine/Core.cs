// Stand-in for Unity's object model (UnityEngine.Object, Component, Behaviour, GameObject, Transform,
// RectTransform, ScriptableObject, Sprite, TextAsset, SerializeField): objects, components and the
// hierarchy, with Unity's rules for destroyed objects, activation and cloning. Draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		int mId = ++sNextId;
		string mName;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public int GetInstanceID() { return mId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o)
		{
			if (o == null)
				return IsNull(this);
			return o is Object other && this == other;
		}

		public override int GetHashCode() { return mId; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Unity destroys at the end of the frame (or after the delay), so the object stays usable until then.
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null)
				return;
			Transform root = go.transform.root;
			root.gameObject.MoveToScene(SceneData.dontDestroy);
		}

		/// <summary>
		/// The search covers only components of active objects in loaded scenes, so a type that is
		/// not a component, such as GameObject, finds nothing here, whereas Unity can also return
		/// GameObjects.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.LiveComponents().OfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.LiveComponents().OfType<T>().ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Engine.Clone(original, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = (T)Engine.Clone(original, null);
			Transform t = clone is GameObject g ? g.transform : (clone as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		internal Object ShallowCloneId()
		{
			Object o = (Object)MemberwiseClone();
			o.mId = ++sNextId;
			return o;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// This only runs the constructor, while Unity also sends Awake and OnEnable to the new
		/// instance.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] data) { bytes = data; text = System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); }

		public string text { get; private set; } = "";
		public byte[] bytes { get; private set; } = new byte[0];
		public override string ToString() { return text; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				if (this is MonoBehaviour mb && mb.mAwoken)
					Engine.UpdateEnabledState(mb);
			}
		}

		public bool isActiveAndEnabled { get { return mEnabled && mGameObject.activeInHierarchy; } }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		readonly RectTransform mTransform;
		bool mActiveSelf = true;
		internal SceneData mScene;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a plain GameObject a
			// Transform, so a check for RectTransform succeeds on any object.
			mTransform = new RectTransform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			mScene = Engine.sceneForNewObjects ?? SceneData.active;
			mScene.roots.Add(this);
		}

		internal GameObject(string name, bool noScene)
		{
			this.name = name;
			mTransform = new RectTransform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
		/// is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = mTransform; t != null; t = t.parent)
					if (!t.gameObject.mActiveSelf)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value)
				return;
			if (value)
			{
				mActiveSelf = true;
				if (activeInHierarchy)
					Engine.Activate(this);
			}
			else
			{
				bool wasActive = activeInHierarchy;
				mActiveSelf = false;
				if (wasActive)
					Engine.Deactivate(this);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			c.name = name;
			mComponents.Add(c);
			if (c is MonoBehaviour mb)
				Engine.Register(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (c is T t && !c.mDestroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c) && !c.mDestroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			return mComponents.Where(c => !c.mDestroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(mTransform, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			found.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.mChildren)
				CollectInChildren(child, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !(c is Object o && o == null))
					return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			foreach (GameObject root in SceneData.LoadedRoots())
			{
				if (!root.activeSelf)
					continue;
				Transform found = root.name == name ? root.transform : FindActive(root.transform, name);
				if (found == null && name.Contains("/"))
				{
					string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
					if (root.name == parts[0] && parts.Length > 1)
						found = root.transform.Find(parts[1]);
				}
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		static Transform FindActive(Transform t, string name)
		{
			foreach (Transform child in t.mChildren)
			{
				if (!child.gameObject.activeSelf)
					continue;
				if (child.name == name)
					return child;
				Transform deeper = FindActive(child, name);
				if (deeper != null)
					return deeper;
			}
			return null;
		}

		internal void MoveToScene(SceneData scene)
		{
			mScene?.roots.Remove(this);
			SetSceneRecursive(mTransform, scene);
			if (mTransform.parent == null)
				scene.roots.Add(this);
		}

		internal static void SetSceneRecursive(Transform t, SceneData scene)
		{
			t.gameObject.mScene = scene;
			foreach (Transform child in t.mChildren)
				SetSceneRecursive(child, scene);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.mParent != null)
					t = t.mParent;
				return t;
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		/// <summary>
		/// The getter returns the local rotation and ignores parent rotations, which Unity composes
		/// into the world rotation; the setter likewise writes only the local value.
		/// </summary>
		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// This is fixed at (0,0,1) whatever the rotation, unlike Unity, where forward turns with
		/// the rotation.
		/// </summary>
		public Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform p = mParent; p != null; p = p.mParent)
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				return s;
			}
		}

		// Rotation is kept as data only; points follow position and scale.
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			return position + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == mParent)
				return;
			Vector3 world = position;
			bool wasActive = gameObject.activeInHierarchy;
			if (mParent != null)
				mParent.mChildren.Remove(this);
			else
				gameObject.mScene?.roots.Remove(gameObject);
			mParent = p;
			if (p != null)
			{
				p.mChildren.Add(this);
				GameObject.SetSceneRecursive(this, p.gameObject.mScene);
			}
			else
			{
				gameObject.mScene.roots.Add(gameObject);
			}
			// Only the world position is kept here; Unity also keeps the world rotation and scale
			// by adjusting the local values.
			if (worldPositionStays)
				position = world;
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive && !isActive)
				Engine.Deactivate(gameObject);
			else if (!wasActive && isActive)
				Engine.Activate(gameObject);
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return mChildren[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.mChildren.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
