// Stand-in for the Unity player's core: the object registry, the life cycle messages found by
// reflection, the frame order, Invoke and coroutines, destruction and scene loading. The host
// (player/ or a test) registers scenes and runs frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Routine> routines = new List<Routine>();
		static List<MonoBehaviour> pendingAwake;
		static int pendingLoad = -1;

		/// <summary>Length of one frame in seconds of unscaled time.</summary>
		public const float FrameStep = 0.02f;
		public static bool QuitRequested { get; internal set; }

		class InvokeCall { public MonoBehaviour owner; public string method; public float time; public float repeat; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float resumeAt; public bool atEndOfFrame; public int lastFrame; }

		// ---- host side ----
		public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

		/// <summary>Destroys every object and clears timers, input and time, as a fresh player start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear();
			pendingLoad = -1; pendingAwake = null; QuitRequested = false;
			Time.Reset(); Input.Reset();
			Application.isPlaying = true; Application.loadedLevel = 0;
			Gizmos.drawn.Clear(); GUI.drawn.Clear();
		}

		/// <summary>Loads a scene at once, as the player does for the first scene.</summary>
		public static void LoadLevelNow(int buildIndex)
		{
			pendingLoad = -1;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed) DestroyNow(go);
			Application.loadedLevel = buildIndex;
			Build(scenes[buildIndex]);
			foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken) Call(mb, "OnLevelWasLoaded", buildIndex);
		}

		/// <summary>Builds objects with their Awake held until all of them exist, as a scene or prefab load does.</summary>
		static void Build(Action build)
		{
			List<MonoBehaviour> outer = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			try { build(); }
			finally
			{
				List<MonoBehaviour> list = pendingAwake;
				pendingAwake = outer;
				foreach (MonoBehaviour mb in list) Added(mb);
			}
		}

		/// <summary>Takes objects out of the scene so that they serve as prefabs for Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Runs frames until the given game time has passed (or the player quits).</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>One frame; events (touches, as NGUI's camera sends them) come after Start, before Update.</summary>
		public static void Frame(Action events = null)
		{
			Time.BeginFrame(FrameStep);
			RunStarts();
			if (Application.isPlaying && Time.timeScale > 0)
			{
				// FixedUpdate and one physics step of the scaled deltaTime run exactly once per
				// frame here, whereas Unity runs FixedUpdate zero or more times per frame at
				// fixedDeltaTime.
				Broadcast("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			RunStarts();
			events?.Invoke();
			Broadcast("Update");
			RunInvokes();
			RunRoutines(false);
			Broadcast("LateUpdate");
			UpdateVisibility();
			GUI.drawn.Clear();
			// OnGUI is called once per frame here; Unity calls it once per GUI event, so at least
			// for layout and for repaint in each frame.
			Broadcast("OnGUI");
			RunRoutines(true);
			foreach (Object o in destroyQueue.ToArray()) if (o) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLoad >= 0) LoadLevelNow(pendingLoad);
		}

		/// <summary>Plays the editor's part: OnDrawGizmos on every script, OnDrawGizmosSelected on the selected object.</summary>
		public static void DrawGizmos(GameObject selected)
		{
			Gizmos.drawn.Clear();
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnDrawGizmos");
			if (selected != null) foreach (MonoBehaviour mb in selected.GetComponents<MonoBehaviour>()) Call(mb, "OnDrawGizmosSelected");
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		// ---- engine side ----
		internal static void RequestLoad(int buildIndex) { pendingLoad = buildIndex; }

		internal static void Register(GameObject go) { objects.Add(go); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return SceneObjects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool Allowed(MonoBehaviour mb)
		{
			return Application.isPlaying || mb.GetType().IsDefined(typeof(ExecuteInEditMode), true);
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
			if (pendingAwake != null) { pendingAwake.Add(mb); return; }
			if (!mb.awoken && mb.gameObject.activeInHierarchy && Allowed(mb))
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.enabled && mb) Call(mb, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (pendingAwake != null || go.isAsset) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || !Allowed(mb)) continue;
				if (active)
				{
					if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
					if (mb.enabled && go.activeInHierarchy) Call(mb, "OnEnable");
				}
				else if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (b is MonoBehaviour mb && mb.awoken && b.gameObject.activeInHierarchy) Call(mb, enabled ? "OnEnable" : "OnDisable");
		}

		internal static MethodInfo FindMethod(Type type, string name, int args = -1)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methods[(type, name)] = found = list.ToArray();
			}
			return found.FirstOrDefault(m => args < 0 || m.GetParameters().Length == args);
		}

		/// <summary>Calls a message on one script if it has it; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
			if (m == null) return false;
			object result;
			// An exception from a message leaves the frame here and ends it; Unity logs the
			// exception and goes on with the other scripts.
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
			return true;
		}

		internal static void Send(GameObject go, string message, object value, bool hasValue, bool requireReceiver = true)
		{
			bool found = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				found |= hasValue ? Call(mb, message, value) : Call(mb, message);
			if (!found && requireReceiver) Debug.LogError("SendMessage " + message + " has no receiver on " + go.name);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && mb && mb.gameObject.activeInHierarchy && Allowed(mb)) Call(mb, message);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && !mb.started && mb.enabled && mb && mb.gameObject.activeInHierarchy && Allowed(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeCall { owner = mb, method = method, time = Time.time + delay, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (!call.owner) { invokes.Remove(call); continue; }
				if (call.time > Time.time + 1e-5f) continue;
				if (call.repeat < 0) invokes.Remove(call); else call.time += Math.Max(call.repeat, FrameStep);
				if (!Call(call.owner, call.method)) Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Routine r = new Routine { owner = mb };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			// The Coroutine returned is empty, and yielding it falls to the resume-next-frame case
			// in Step, so the yielding routine does not wait for this one to finish as it would in
			// Unity.
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			r.lastFrame = Time.frameCount;
			r.atEndOfFrame = false;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				if (!top.MoveNext()) { r.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
				if (current is WaitForSeconds wait) r.resumeAt = Time.time + wait.seconds;
				else if (current is WaitForEndOfFrame) r.atEndOfFrame = true;
				else r.resumeAt = 0;
				return;
			}
			routines.Remove(r);
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.atEndOfFrame != endOfFrame) continue;
				if (!endOfFrame && (r.lastFrame == Time.frameCount || Time.time + 1e-5f < r.resumeAt)) continue;
				Step(r);
			}
		}

		static void UpdateVisibility()
		{
			foreach (GameObject go in SceneObjects())
				foreach (Renderer r in go.components.OfType<Renderer>().ToArray())
				{
					// A renderer counts as seen whenever it is enabled and active; Unity also
					// needs some camera to render it before it sends OnBecameVisible.
					bool seen = r.enabled && go.activeInHierarchy;
					if (seen == r.isVisible) continue;
					r.isVisible = seen;
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
						if (mb.awoken) Call(mb, seen ? "OnBecameVisible" : "OnBecameInvisible");
				}
		}

		internal static void DestroyLater(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken)
					{
						if (active && mb.enabled) Call(mb, "OnDisable");
						Call(mb, "OnDestroy");
					}
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		/// <summary>As Unity's serialiser: serialisable class fields and the elements of such arrays are never null.</summary>
		internal static void FillSerializable(object target)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (IsSerializableClass(f.FieldType) && f.GetValue(target) == null)
						f.SetValue(target, Activator.CreateInstance(f.FieldType));
					else if (f.FieldType.IsArray && IsSerializableClass(f.FieldType.GetElementType()) && f.GetValue(target) is Array a)
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(f.FieldType.GetElementType()), i);
				}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		/// <summary>Instantiate: copies the hierarchy, its components and their settings; references inside it point at the copies.</summary>
		internal static GameObject CloneHierarchy(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject root = null;
			Build(() =>
			{
				root = CopyObject(source, null, map, made);
				foreach (Component c in made) Remap(c, map);
				foreach (Component c in made) Added(c);
			});
			return root;
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name) { tag = src.tag, layer = src.layer };
			go.activeSelfValue = src.activeSelfValue;
			map[src] = go; map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (parent != null) { typeof(Transform).GetField("parentValue", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t, parent); parent.children.Add(t); }
			foreach (Component c in src.components.Skip(1))
			{
				Component copy = (Component)c.CopyComponent();
				copy.gameObject = go;
				if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				if (copy is Renderer r) r.isVisible = false;
				go.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in src.transform.children) CopyObject(child.gameObject, t, map, made);
			return go;
		}

		static void Remap(object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					if (v is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(target, copy);
				}
		}
	}
}
