// Stand-in for the Unity engine's player loop and object lifetime (no Unity API of its own: this is the
// host-facing side of the engine stand-in). Single-threaded and deterministic: each Frame() advances
// simulated time by 1/60 s and runs Start, Update, invokes, coroutines, LateUpdate, end-of-frame
// coroutines and pending destroys, in Unity's order. Each frame runs inside a Task on the loop's own
// TaskScheduler, so Task continuations the game schedules (ContinueWith) run on the loop between frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine
	{
		internal static SceneData sceneForNewObjects;
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<AsyncOperation> sOperations = new List<AsyncOperation>();
		static readonly LoopScheduler sScheduler = new LoopScheduler();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		/// <summary>Exceptions the game's code threw into the loop (logged, as the engine does).</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		/// <summary>
		/// Makes an object an asset, a prefab: out of the scenes, its scripts don't run, and Instantiate
		/// makes live copies of it. Its null serialized fields are filled as a scene's are.
		/// </summary>
		public static GameObject Prefab(GameObject root)
		{
			root.MoveToScene(SceneData.assets);
			Serialization.Fill(SceneData.assets, new[] { root });
			return root;
		}

		/// <summary>Runs an action on the loop between frames (next frame's turn).</summary>
		public static void Post(Action action)
		{
			Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, sScheduler);
		}

		/// <summary>Runs an action now, on the loop (as a button's on-click or the host's setup would).</summary>
		public static void Run(Action action)
		{
			Task t = new Task(action);
			t.RunSynchronously(sScheduler);
			if (t.Exception != null)
				throw t.Exception.InnerException;
			DrainTasks();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Seconds(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / Time.frameLength - 1e-4));
		}

		public static void Frame()
		{
			Run(DoFrame);
		}

		static void DrainTasks()
		{
			Task task;
			while ((task = sScheduler.Next()) != null)
			{
				sScheduler.Execute(task);
				if (task.IsFaulted)
					Guard(() => throw task.Exception.InnerException);
			}
		}

		static void DoFrame()
		{
			Time.frameCount++;
			Time.deltaTime = Time.frameLength * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (AsyncOperation op in sOperations.ToList())
				Guard(() => op.onFrame(op));
			sOperations.RemoveAll(o => o.isDone);

			foreach (MonoBehaviour mb in sBehaviours.ToList())
				if (!mb.mStarted && mb.mOnEnabled && !mb.mDestroyed)
					CallStart(mb);
			// Physics steps exactly once per frame here and no FixedUpdate message is ever sent,
			// while Unity runs the fixed step zero or more times per frame at a fixed timestep and
			// calls FixedUpdate at each step.
			Physics2D.Step();
			foreach (MonoBehaviour mb in sBehaviours.ToList())
				if (mb.mStarted && mb.mOnEnabled && !mb.mDestroyed)
					Message(mb, "Update");

			foreach (InvokeEntry e in sInvokes.ToList())
			{
				if (e.owner.mDestroyed)
				{
					sInvokes.Remove(e);
					continue;
				}
				if (Time.time + 1e-5f < e.time || !sInvokes.Contains(e))
					continue;
				if (e.repeat < 0f)
					sInvokes.Remove(e);
				else
					e.time += Math.Max(e.repeat, 1e-5f);
				Message(e.owner, e.method);
			}

			foreach (Coroutine co in sCoroutines.ToList())
				if (!co.finished && !(co.waitingOn is WaitForEndOfFrame) && Ready(co))
					Step(co);

			foreach (MonoBehaviour mb in sBehaviours.ToList())
				if (mb.mStarted && mb.mOnEnabled && !mb.mDestroyed)
					Message(mb, "LateUpdate");

			foreach (Coroutine co in sCoroutines.ToList())
				if (!co.finished && co.waitingOn is WaitForEndOfFrame)
					Step(co);
			sCoroutines.RemoveAll(c => c.finished);

			foreach (var pair in sDestroyQueue.ToList())
			{
				if (pair.Value > Time.time + 1e-5f)
					continue;
				sDestroyQueue.Remove(pair);
				if (pair.Key)
					DestroyNow(pair.Key);
			}
		}

		static void CallStart(MonoBehaviour mb)
		{
			mb.mStarted = true;
			MethodInfo m = FindMethod(mb.GetType(), "Start", false);
			if (m == null)
				return;
			Guard(() =>
			{
				object result = Invoke(m, mb, null);
				if (result is IEnumerator routine)
					StartCoroutine(mb, routine);
			});
		}

		// --- messages ---

		internal static MethodInfo FindMethod(Type type, string name, bool oneArgument)
		{
			string key = type.FullName + "." + name + (oneArgument ? "/1" : "/0");
			if (sMethods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (oneArgument ? 1 : 0));
			sMethods[key] = found;
			return found;
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				errors.Add(e);
				Debug.LogException(e);
			}
		}

		internal static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, false);
			if (m != null)
				Guard(() => Invoke(m, mb, null));
		}

		internal static void Message(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, true);
			if (m != null)
				Guard(() => Invoke(m, mb, new[] { value }));
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = FindMethod(mb.GetType(), name, hasValue) ?? (hasValue ? null : FindMethod(mb.GetType(), name, true));
				if (m == null)
					continue;
				received = true;
				object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
				Invoke(m, mb, args);
			}
			if (!received)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// --- lifetime ---

		internal static void Register(MonoBehaviour mb)
		{
			sBehaviours.Add(mb);
			GameObject go = mb.gameObject;
			if (go.mScene != null && go.mScene.live && go.activeInHierarchy)
				Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (!mb.mAwoken)
			{
				mb.mAwoken = true;
				Message(mb, "Awake");
			}
			if (mb.enabled && !mb.mOnEnabled && !mb.mDestroyed && mb.gameObject.activeInHierarchy)
			{
				mb.mOnEnabled = true;
				Message(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (go.mScene == null || !go.mScene.live || !go.activeSelf || go.mDestroyed)
				return;
			foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToList())
				if (!mb.mDestroyed && go.activeInHierarchy)
					Awaken(mb);
			foreach (Transform child in go.transform.mChildren.ToList())
				Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToList())
			{
				StopAllCoroutines(mb);
				if (mb.mOnEnabled)
				{
					mb.mOnEnabled = false;
					Message(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.mChildren.ToList())
				if (child.gameObject.activeSelf)
					Deactivate(child.gameObject);
		}

		internal static void UpdateEnabledState(MonoBehaviour mb)
		{
			bool on = mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.mScene != null && mb.gameObject.mScene.live;
			if (on && !mb.mOnEnabled)
				Awaken(mb);
			else if (!on && mb.mOnEnabled)
			{
				mb.mOnEnabled = false;
				Message(mb, "OnDisable");
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy && go.mScene != null && go.mScene.live)
					Deactivate(go);
				DestroyTree(go);
				if (go.transform.mParent != null)
					go.transform.mParent.mChildren.Remove(go.transform);
				else
					go.mScene?.roots.Remove(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform silently does nothing here, where Unity refuses it and
				// logs an error.
				if (c is Transform)
					return;
				DestroyComponent(c);
				c.gameObject.mComponents.Remove(c);
			}
			else
			{
				obj.mDestroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.mComponents.ToList())
				DestroyComponent(c);
			foreach (Transform child in go.transform.mChildren.ToList())
				DestroyTree(child.gameObject);
			go.mDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				StopAllCoroutines(mb);
				if (mb.mOnEnabled)
				{
					mb.mOnEnabled = false;
					Message(mb, "OnDisable");
				}
				if (mb.mAwoken)
					Message(mb, "OnDestroy");
				sBehaviours.Remove(mb);
				sInvokes.RemoveAll(e => e.owner == mb);
			}
			c.mDestroyed = true;
		}

		/// <summary>Components of active objects in loaded scenes, scene by scene, in hierarchy order.</summary>
		internal static IEnumerable<Component> LiveComponents()
		{
			foreach (SceneData scene in SceneData.loaded.ToList())
				foreach (GameObject root in scene.roots.ToList())
					foreach (Component c in root.GetComponentsInChildren<Component>())
						yield return c;
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			sCoroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingOn;
			// WaitForFixedUpdate resumes in the coroutine pass after Update here, not after a
			// physics step as in Unity.
			if (w == null || w is WaitForFixedUpdate)
				return true;
			if (w is WaitForSeconds)
				return Time.time + 1e-5f >= co.resumeTime;
			if (w is Coroutine other)
				return other.finished;
			if (w is AsyncOperation op)
				return op.isDone;
			if (w is CustomYieldInstruction cy)
				return !cy.keepWaiting;
			return true;
		}

		static void Step(Coroutine co)
		{
			co.waitingOn = null;
			while (!co.finished)
			{
				if (co.owner.mDestroyed)
				{
					co.finished = true;
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					errors.Add(e);
					Debug.LogException(e);
					co.finished = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
						co.finished = true;
					continue;
				}
				object current = top.Current;
				if (current is WaitForSeconds w)
					co.resumeTime = Time.time + w.seconds;
				if (current is IEnumerator nested && !(current is CustomYieldInstruction))
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitingOn = current;
				// A custom yield instruction is first asked on the loop's coroutine pass (after Update),
				// as the engine asks it.
				if ((current is Coroutine || current is AsyncOperation) && Ready(co))
					continue;
				return;
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine co, IEnumerator routine)
		{
			foreach (Coroutine c in sCoroutines)
				if (c.owner == owner && (c == co || (routine != null && c.root == routine)))
					c.finished = true;
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in sCoroutines)
				if (c.owner == owner)
					c.finished = true;
		}

		// --- invokes ---

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			sInvokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			sInvokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return sInvokes.Any(e => e.owner == owner && (method == null || e.method == method));
		}

		// --- cloning (Object.Instantiate) ---

		internal static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)original).gameObject;
				Dictionary<Object, Object> map = new Dictionary<Object, Object>();
				GameObject clone = CloneTree(source, map);
				clone.name = source.name + "(Clone)";
				SceneData scene = parent != null ? parent.gameObject.mScene : SceneData.active;
				if (parent != null)
				{
					clone.transform.mParent = parent;
					parent.mChildren.Add(clone.transform);
				}
				else
					scene.roots.Add(clone);
				GameObject.SetSceneRecursive(clone.transform, scene);
				foreach (var pair in map.ToList())
					if (pair.Key is Component from)
						CopyFields(from, (Component)pair.Value, map);
				foreach (var pair in map)
					if (pair.Value is MonoBehaviour mb)
						sBehaviours.Add(mb);
				Activate(clone);
				return map[original];
			}
			// Assets that are neither GameObjects nor components are copied with MemberwiseClone,
			// so reference fields such as arrays and lists stay shared with the original, whereas
			// Unity's Instantiate copies their serialized data.
			Object asset = original.ShallowCloneId();
			asset.name = original.name + "(Clone)";
			return asset;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, true);
			map[source] = go;
			go.tag = source.tag;
			if (!source.activeSelf)
				go.SetActive(false);
			map[source.transform] = go.transform;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform || c.mDestroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.mGameObject = go;
				go.mComponents.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.mChildren)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.mParent = go.transform;
				go.transform.mChildren.Add(childCopy.transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform ft)
			{
				Transform tt = (Transform)to;
				tt.localPosition = ft.localPosition;
				tt.localRotation = ft.localRotation;
				tt.localScale = ft.localScale;
				((RectTransform)tt).sizeDelta = ((RectTransform)ft).sizeDelta;
				return;
			}
			if (from is Behaviour fb)
				((Behaviour)to).enabled = fb.enabled;
			foreach (FieldInfo f in Serialization.CopiedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		internal static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 10)
				return value;
			if (value is Object o)
				return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				return dst;
			}
			if (value is IList list && type.IsGenericType)
			{
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
					dst.Add(CopyValue(item, map, depth + 1));
				return dst;
			}
			// A UnityEvent is replaced by a new, empty event, so persistent listeners set on the
			// original are not carried to the clone, unlike Unity, which copies them with the rest
			// of the serialized data.
			if (value is Events.UnityEventBase)
				return Activator.CreateInstance(type);
			if (!type.IsValueType && Serialization.IsSerializableClass(type))
			{
				object copy = Activator.CreateInstance(type, true);
				foreach (FieldInfo f in Serialization.SerializedFields(type))
					f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}

		// Runs the loop's queued tasks; a task runs inline only when the loop itself asks.
		sealed class LoopScheduler : TaskScheduler
		{
			readonly Queue<Task> mQueue = new Queue<Task>();
			protected override void QueueTask(Task task) { lock (mQueue) mQueue.Enqueue(task); }
			protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) { return !taskWasPreviouslyQueued && TryExecuteTask(task); }
			protected override IEnumerable<Task> GetScheduledTasks() { lock (mQueue) return mQueue.ToList(); }
			public Task Next() { lock (mQueue) return mQueue.Count > 0 ? mQueue.Dequeue() : null; }
			public void Execute(Task task) { TryExecuteTask(task); }
		}
	}
}
