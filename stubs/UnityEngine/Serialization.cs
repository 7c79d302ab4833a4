// Stand-in for Unity's serialization rules (no Unity API of its own): which fields the engine serializes,
// and the fill that gives a scene object's null serialized fields what the engine would hold there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		static readonly Assembly sEngine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> sSerialized = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> sCopied = new Dictionary<Type, FieldInfo[]>();

		static bool IsCoreType(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(ScriptableObject);
		}

		/// <summary>Game classes marked [Serializable] (and engine value types marked so); never .NET's own.</summary>
		internal static bool IsSerializableClass(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return false;
			if (t.Assembly == typeof(object).Assembly)
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>Whether the engine can serialize a field of this type.</summary>
		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType()) && !t.GetElementType().IsArray;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			return IsSerializableClass(t);
		}

		/// <summary>Public or [SerializeField] instance fields of serializable types, base class first.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (sSerialized)
			{
				if (sSerialized.TryGetValue(type, out FieldInfo[] cached))
					return cached;
				List<FieldInfo> fields = new List<FieldInfo>();
				List<Type> chain = new List<Type>();
				for (Type t = type; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
					chain.Insert(0, t);
				foreach (Type t in chain)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
							continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
							continue;
						if (IsSerializableType(f.FieldType))
							fields.Add(f);
					}
				return sSerialized[type] = fields.ToArray();
			}
		}

		/// <summary>What Instantiate copies: an engine component's whole state, a game component's serialized fields.</summary>
		internal static FieldInfo[] CopiedFields(Type type)
		{
			lock (sCopied)
			{
				if (sCopied.TryGetValue(type, out FieldInfo[] cached))
					return cached;
				List<FieldInfo> fields = new List<FieldInfo>(SerializedFields(type).Where(f => f.DeclaringType.Assembly != sEngine));
				for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
					if (t.Assembly == sEngine)
						fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				return sCopied[type] = fields.ToArray();
			}
		}

		/// <summary>
		/// Gives each null serialized field of the scene's components what the engine holds there: an
		/// empty list or array, a new [Serializable] instance, "" for a string, the object's own component
		/// of that type, else a blank placeholder for an engine object and the game component of that
		/// type the scene table placed in the scene for a game one. New
		/// objects are filled the same way. References hidden from the inspector ([HideInInspector]) stay
		/// null.
		/// </summary>
		static List<Component> sPlaced;

		internal static void Fill(SceneData scene, IEnumerable<GameObject> roots)
		{
			Queue<Component> work = new Queue<Component>();
			foreach (GameObject root in roots.ToList())
				foreach (Component c in root.GetComponentsInChildren<Component>(true))
					work.Enqueue(c);
			sPlaced = work.ToList();
			// Objects made for a field are filled too, a few levels deep, so that types holding each
			// other end.
			int level = 0;
			while (work.Count > 0 && level < 4)
			{
				Queue<Component> next = new Queue<Component>();
				while (work.Count > 0)
				{
					Component c = work.Dequeue();
					FillObject(c, c.GetType(), c.gameObject, scene, next, 0);
				}
				work = next;
				level++;
			}
		}

		static void FillObject(object target, Type type, GameObject owner, SceneData scene, Queue<Component> work, int depth)
		{
			if (depth > 7)
				return;
			foreach (FieldInfo f in SerializedFields(type))
			{
				object value = f.GetValue(target);
				// A reference hidden from the inspector stays null.
				if (value == null && typeof(Object).IsAssignableFrom(f.FieldType) && f.IsDefined(typeof(HideInInspector), false))
					continue;
				if (value == null)
				{
					value = Make(f.FieldType, owner.name + "." + f.Name, owner, scene, work, depth);
					if (value != null)
						f.SetValue(target, value);
				}
				else if (value is IList list && !(value is Object))
				{
					for (int i = 0; i < list.Count; i++)
						if (list[i] != null && IsSerializableClass(list[i].GetType()) && !list[i].GetType().IsValueType)
							FillObject(list[i], list[i].GetType(), owner, scene, work, depth + 1);
				}
				else if (IsSerializableClass(f.FieldType))
				{
					// A struct is filled in a boxed copy and stored back.
					FillObject(value, value.GetType(), owner, scene, work, depth + 1);
					if (f.FieldType.IsValueType)
						f.SetValue(target, value);
				}
			}
		}

		static object Make(Type type, string fieldName, GameObject owner, SceneData scene, Queue<Component> work, int depth)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (type.IsAbstract || type.IsInterface)
				return null;
			if (type == typeof(GameObject))
				return Placeholder(fieldName, scene);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type == typeof(Transform) || type == typeof(RectTransform))
					return Placeholder(fieldName, scene).transform;
				// The object's own component of that type, as the inspector usually points to it.
				Component own = owner.GetComponent(type);
				if (own != null)
					return own;
				if (type.Assembly != sEngine)
				{
					// A scene can only reference its own objects: the component of that type the scene
					// table placed in it, else nothing (a made-up game object would run its own logic).
					return sPlaced.FirstOrDefault(c => type.IsInstanceOfType(c));
				}
				Component made = Placeholder(fieldName, scene).AddComponent(type);
				work.Enqueue(made);
				return made;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = fieldName;
				return asset;
			}
			if (IsSerializableClass(type) && !type.IsValueType)
			{
				object instance = Activator.CreateInstance(type, true);
				FillObject(instance, type, owner, scene, work, depth + 1);
				return instance;
			}
			return null;
		}

		static GameObject Placeholder(string name, SceneData scene)
		{
			SceneData before = Engine.sceneForNewObjects;
			Engine.sceneForNewObjects = scene;
			GameObject go = new GameObject(name);
			Engine.sceneForNewObjects = before;
			return go;
		}
	}
}
