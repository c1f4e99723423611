// Stand-in for the Unity engine: the host. One thread runs the frame loop: the lifecycle messages, coroutines, Invoke,
// Destroy, scene loads, and the serialized-reference filler used when a scene or prefab of play/'s table is built.
// Only play/, the tests and the other stand-ins call EngineHost; the game's code never does.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameStep = 1f / 60f;

		// 1 paces the loop at real time (play/), 0 runs frames as fast as they go; tests may speed it up.
		public static float Pace = 1f;

		// The scenes the code loads by name, and the Resources paths: play/'s table fills them.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

		// How many blank art placeholders Resources.LoadAll returns for a path (default 64).
		public static readonly Dictionary<string, int> ArtCounts = new Dictionary<string, int>();

		// Field names that the filler makes into inactive templates besides those named *prefab*/*template*.
		public static readonly HashSet<string> TemplateFields = new HashSet<string>();

		// Fields ("Type.field") that the editor leaves empty (the code assigns them at run time): the filler leaves them null.
		public static readonly HashSet<string> EmptyFields = new HashSet<string>();

		public static string DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-device");

		public static bool QuitRequested { get; internal set; }

		public static string ActiveScene { get; private set; } = "";

		static readonly List<GameObject> objects = new List<GameObject>();

		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

		static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();

		static readonly List<Object> pendingDestroys = new List<Object>();

		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		static readonly Dictionary<string, Object> assetCache = new Dictionary<string, Object>();

		static string pendingScene;

		static AsyncOperation pendingSceneOp;

		static int building;

		static bool buildingAsset;

		static List<GameObject> built = new List<GameObject>();

		static float fixedAccumulator;

		static DateTime lastFrame = DateTime.UtcNow;

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float rate;
		}

		// ---------------------------------------------------------------- host calls

		public static void Post(Action action) => posted.Enqueue(action);

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Frame();
			}
		}

		public static void Advance(float seconds) => Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameStep)));

		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			float end = Time.unscaledTime + maxSeconds;
			while (!condition())
			{
				if (Time.unscaledTime >= end || QuitRequested)
				{
					return false;
				}
				Frame();
			}
			return true;
		}

		// Builds a scene part: objects made in the action get their serialized references filled and wake up together.
		public static void Build(Action builder)
		{
			List<GameObject> outer = built;
			built = new List<GameObject>();
			building++;
			try
			{
				builder();
			}
			finally
			{
				building--;
			}
			List<GameObject> made = built;
			built = outer;
			Fill(made);
			outer.AddRange(made);
			if (building == 0)
			{
				foreach (GameObject go in made.Where(g => g.transform.parent == null || !made.Contains(g.transform.parent.gameObject)).ToList())
				{
					Activate(go);
				}
			}
		}

		// The first scene of a start: built at once, as the engine opens its first scene.
		public static void StartScene(string name)
		{
			ActiveScene = name;
			Build(Scenes[name]);
		}

		public static GameObject BuildAsset(Func<GameObject> builder)
		{
			bool outer = buildingAsset;
			buildingAsset = true;
			GameObject result = null;
			try
			{
				Build(() => result = builder());
			}
			finally
			{
				buildingAsset = outer;
			}
			return result;
		}

		// Sends a lifecycle message (OnApplicationPause, OnApplicationQuit...) to every live behaviour.
		public static void SendToAll(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.destroyed && mb.awoken)
				{
					CallMessage(mb, message, args);
				}
			}
		}

		// Input state, as play/'s typed commands set it.
		public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && Input.held.Add(key))
			{
				Input.down.Add(key);
			}
			else if (!pressed && Input.held.Remove(key))
			{
				Input.up.Add(key);
			}
		}

		// Clears the world: every object goes, DontDestroyOnLoad ones included (tests start each phone afresh).
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray())
			{
				DestroyNow(go);
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			timedDestroys.Clear();
			pendingDestroys.Clear();
			assetCache.Clear();
			while (posted.TryDequeue(out _))
			{
			}
			pendingScene = null;
			pendingSceneOp = null;
			QuitRequested = false;
			ActiveScene = "";
		}

		// ---------------------------------------------------------------- the frame

		static void Frame()
		{
			if (Pace > 0f)
			{
				TimeSpan wait = TimeSpan.FromSeconds(FrameStep / Pace) - (DateTime.UtcNow - lastFrame);
				if (wait > TimeSpan.Zero)
				{
					System.Threading.Thread.Sleep(wait);
				}
			}
			lastFrame = DateTime.UtcNow;
			// Each frame advances game time by exactly FrameStep (1/60 s), where the engine
			// measures the real frame time instead. The sleep above only paces the loop, so with
			// Pace 0 a minute of game time (3600 frames) passes as fast as the frames can run.
			Time.Tick(FrameStep);
			while (posted.TryDequeue(out Action action))
			{
				Guard(action);
			}
			foreach (MonoBehaviour mb in Live())
			{
				if (!mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					CallMessage(mb, "Start");
				}
			}
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				RunLifecycle("FixedUpdate");
				ResumeCoroutines(Coroutine.Kind.Fixed);
			}
			RunLifecycle("Update");
			RunInvokes();
			ResumeCoroutines(Coroutine.Kind.Frame);
			RunLifecycle("LateUpdate");
			ResumeCoroutines(Coroutine.Kind.EndOfFrame);
			Input.EndFrame();
			for (int i = timedDestroys.Count - 1; i >= 0; i--)
			{
				if (timedDestroys[i].Key <= Time.time)
				{
					pendingDestroys.Add(timedDestroys[i].Value);
					timedDestroys.RemoveAt(i);
				}
			}
			foreach (Object o in pendingDestroys.ToArray())
			{
				DestroyNow(o);
			}
			pendingDestroys.Clear();
			LoadPendingScene();
		}

		static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(mb => !mb.destroyed && mb.awoken);

		static void RunLifecycle(string message)
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (mb.started && mb.isActiveAndEnabled)
				{
					CallMessage(mb, message);
				}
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
				Debug.LogException(e);
			}
		}

		// ---------------------------------------------------------------- objects and lifecycle

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			// The filler's objects for an asset are made after its build count is down: they are the asset's too.
			go.isAsset = buildingAsset;
			if (building > 0)
			{
				built.Add(go);
			}
		}

		// Every live object of the loaded scenes, inactive ones included, in creation order.
		public static IEnumerable<GameObject> SceneObjects() => objects.ToArray().Where(go => !go.destroyed && !go.isAsset);

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy))
			{
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				found.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
			}
			return found;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type) && go.components.Count > 0)
			{
				return go.transform;
			}
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (go.GetComponent(required.m_Type0) == null)
				{
					AddComponent(go, required.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				behaviours.Add(mb);
				if (building == 0 && !go.isAsset && go.activeInHierarchy)
				{
					Wake(mb);
				}
			}
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				CallMessage(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				CallMessage(mb, "OnEnable");
			}
		}

		// Awake and OnEnable for every behaviour of an object that has just become active, children first by order.
		static void Activate(GameObject go)
		{
			if (go.isAsset || !go.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!mb.destroyed)
				{
					Wake(mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Activate(child.gameObject);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.selfActive)
				{
					Deactivate(child.gameObject);
				}
			}
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.awoken && mb.enabled && !mb.destroyed)
				{
					CallMessage(mb, "OnDisable");
				}
				StopCoroutines(mb, c => true);
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			bool was = go.activeInHierarchy;
			go.selfActive = value;
			HierarchyChanged(go, was);
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.isAsset || building > 0)
			{
				return;
			}
			if (now)
			{
				Activate(go);
			}
			else
			{
				Deactivate(go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				CallMessage(mb, mb.enabled ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if ((object)obj == null)
			{
				return;
			}
			if (delay > 0f)
			{
				timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
			}
			else if (!pendingDestroys.Contains(obj))
			{
				pendingDestroys.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components.ToArray())
				{
					DestroyComponent(c, active);
				}
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t)
			{
				DestroyNow(t.gameObject);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken && mb.enabled && active)
				{
					CallMessage(mb, "OnDisable");
				}
				if (mb.awoken)
				{
					CallMessage(mb, "OnDestroy");
				}
				StopCoroutines(mb, x => true);
				invokes.RemoveAll(i => i.owner == mb);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			if (methodCache.TryGetValue(key, out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
			}
			methodCache[key] = found;
			return found;
		}

		// Calls a message by name, the most derived declaration, private ones included; an IEnumerator result runs as a coroutine.
		internal static object CallMessage(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null && args.Length == 1)
			{
				m = FindMethod(mb.GetType(), name, 0);
				args = new object[0];
			}
			if (m == null)
			{
				return null;
			}
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine && m.ReturnType == typeof(IEnumerator) && (name == "Start" || name == "Awake" || name == "OnEnable"))
				{
					StartCoroutine(mb, routine, name);
					return null;
				}
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static bool SendTo(MonoBehaviour mb, string name, object value)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			if (FindMethod(mb.GetType(), name, args.Length) == null && FindMethod(mb.GetType(), name, 0) == null)
			{
				return false;
			}
			object result = CallMessage(mb, name, args);
			if (result is IEnumerator routine)
			{
				StartCoroutine(mb, routine, name);
			}
			return true;
		}

		// ---------------------------------------------------------------- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { Owner = mb, Routine = routine, MethodName = methodName };
			co.Stack.Push(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> match)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.Owner == mb && !co.Done && match(co))
				{
					co.Done = true;
					coroutines.Remove(co);
				}
			}
		}

		static void ResumeCoroutines(Coroutine.Kind phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.Done)
				{
					continue;
				}
				if (co.Owner.destroyed || !co.Owner.gameObject.activeInHierarchy)
				{
					co.Done = true;
					coroutines.Remove(co);
					continue;
				}
				if (Ready(co, phase))
				{
					Resume(co);
				}
			}
		}

		static bool Ready(Coroutine co, Coroutine.Kind phase)
		{
			switch (co.WaitKind)
			{
				case Coroutine.Kind.Fixed:
				case Coroutine.Kind.EndOfFrame:
					return phase == co.WaitKind && Time.frameCount >= co.YieldFrame;
				case Coroutine.Kind.Frame:
					return phase == Coroutine.Kind.Frame && Time.frameCount > co.YieldFrame;
			}
			if (phase != Coroutine.Kind.Frame)
			{
				return false;
			}
			switch (co.WaitKind)
			{
				case Coroutine.Kind.Seconds:
					return Time.time >= co.Until;
				case Coroutine.Kind.Realtime:
					return Time.realtimeSinceStartup >= co.Until;
				case Coroutine.Kind.Custom:
					return !((CustomYieldInstruction)co.Waiting).keepWaiting;
				case Coroutine.Kind.Other:
					return ((Coroutine)co.Waiting).Done;
				case Coroutine.Kind.Operation:
					return ((AsyncOperation)co.Waiting).isDone;
			}
			return true;
		}

		static void Resume(Coroutine co)
		{
			while (co.Stack.Count > 0)
			{
				IEnumerator top = co.Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					moved = false;
					co.Stack.Clear();
				}
				if (co.Done)
				{
					return;
				}
				if (!moved)
				{
					if (co.Stack.Count > 0)
					{
						co.Stack.Pop();
					}
					continue;
				}
				object y = top.Current;
				co.Waiting = y;
				co.YieldFrame = Time.frameCount;
				switch (y)
				{
					case WaitForSeconds w:
						co.WaitKind = Coroutine.Kind.Seconds;
						co.Until = Time.time + w.seconds;
						return;
					case WaitForEndOfFrame _:
						co.WaitKind = Coroutine.Kind.EndOfFrame;
						return;
					case WaitForFixedUpdate _:
						co.WaitKind = Coroutine.Kind.Fixed;
						return;
					case CustomYieldInstruction c:
						co.WaitKind = Coroutine.Kind.Custom;
						if (!c.keepWaiting)
						{
							co.WaitKind = Coroutine.Kind.Frame;
						}
						return;
					case Coroutine other:
						co.WaitKind = Coroutine.Kind.Other;
						return;
					case AsyncOperation op:
						co.WaitKind = Coroutine.Kind.Operation;
						return;
					case IEnumerator nested:
						co.Stack.Push(nested);
						continue;
					default:
						co.WaitKind = Coroutine.Kind.Frame;
						return;
				}
			}
			co.Done = true;
			coroutines.Remove(co);
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));

		internal static bool IsInvoking(MonoBehaviour mb, string method) => invokes.Any(i => i.owner == mb && (method == null || i.method == method));

		static void RunInvokes()
		{
			foreach (InvokeEntry entry in invokes.ToArray())
			{
				if (!invokes.Contains(entry) || entry.time > Time.time)
				{
					continue;
				}
				if (entry.rate > 0f)
				{
					entry.time += entry.rate;
				}
				else
				{
					invokes.Remove(entry);
				}
				if (!entry.owner.destroyed && entry.owner.gameObject.activeInHierarchy)
				{
					CallMessage(entry.owner, entry.method);
				}
			}
		}

		// ---------------------------------------------------------------- scenes and resources

		internal static AsyncOperation LoadScene(string name, bool async)
		{
			if (!Scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			pendingScene = name;
			pendingSceneOp = new AsyncOperation();
			return pendingSceneOp;
		}

		static void LoadPendingScene()
		{
			if (pendingScene == null)
			{
				return;
			}
			if (!pendingSceneOp.allowSceneActivation)
			{
				pendingSceneOp.progress = 0.9f;
				return;
			}
			string name = pendingScene;
			AsyncOperation op = pendingSceneOp;
			pendingScene = null;
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
			{
				DestroyNow(go);
			}
			ActiveScene = name;
			Console.WriteLine("[scene] " + name);
			Build(Scenes[name]);
			op.Complete();
		}

		internal static Object LoadResource(string path, Type type)
		{
			string key = path + "|" + type.Name;
			if (assetCache.TryGetValue(key, out Object cached))
			{
				return cached;
			}
			Object asset = null;
			if (Prefabs.TryGetValue(path, out Func<GameObject> make))
			{
				GameObject prefab = BuildAsset(make);
				prefab.name = path.Substring(path.LastIndexOf('/') + 1);
				asset = type == typeof(GameObject) || type == typeof(Object) ? prefab : prefab.GetComponent(type);
			}
			else if (IsArt(type))
			{
				// Resources.Load gives null for a path with no asset. Here any path asked for as
				// an art type yields a fresh blank named after the last path segment:
				// "Sprites/Hero/idle" gives one named "idle". Other types with no prefab give
				// null, and the cache keeps that null too.
				asset = Blank(type, path.Substring(path.LastIndexOf('/') + 1));
			}
			assetCache[key] = asset;
			return asset;
		}

		internal static Object[] LoadAllResources(string path, Type type)
		{
			string prefix = path.TrimEnd('/') + "/";
			List<Object> found = Prefabs.Keys.Where(k => k.StartsWith(prefix)).OrderBy(k => k, StringComparer.Ordinal)
				.Select(k => LoadResource(k, type)).Where(o => o != null).ToList();
			if (found.Count == 0 && IsArt(type))
			{
				// The engine returns the folder's real contents. Here, when no prefab lies under
				// the folder, an art type gets ArtCounts' number of blanks (64 if unset), named by
				// index. LoadAll of "Icons" therefore makes "Icons/0" to "Icons/63", each cached
				// like a single Load.
				int count = ArtCounts.TryGetValue(path, out int n) ? n : 64;
				for (int i = 0; i < count; i++)
				{
					found.Add(LoadResource(prefix + i, type));
				}
			}
			return found.ToArray();
		}

		static bool IsArt(Type t) => typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)
			&& !t.IsAbstract && t != typeof(Object) && t.GetConstructor(Type.EmptyTypes) != null;

		static Object Blank(Type t, string name)
		{
			Object art = (Object)Activator.CreateInstance(t);
			art.name = name;
			return art;
		}

		// ---------------------------------------------------------------- the serialized-reference filler

		static bool IsEngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
			{
				return false;
			}
			return f.IsPublic || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField");
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (IsSerialized(f))
					{
						yield return f;
					}
				}
			}
		}

		static void Fill(List<GameObject> made)
		{
			List<Component> game = made.SelectMany(g => g.components).Where(c => !IsEngineType(c.GetType())).ToList();
			foreach (Component c in game.ToArray())
			{
				FillFields(c, c.gameObject, 0, game);
			}
		}

		static void FillFields(object target, GameObject host, int depth, List<Component> known)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				// A field that the builder already set keeps its value, so a reference wired in
				// play/'s table wins over the filler. HideInInspector fields and EmptyFields names
				// also stay as they are.
				if (f.GetValue(target) != null || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "HideInInspector") || EmptyFields.Contains(f.DeclaringType.Name + "." + f.Name))
				{
					continue;
				}
				object value = MakeValue(f.FieldType, f.Name, host, depth, known);
				if (value != null)
				{
					f.SetValue(target, value);
				}
			}
		}

		/// <summary>
		/// The engine leaves a reference the scene does not set as null; the filler invents one
		/// instead. A GameObject field gets a new child named after the field. A component field
		/// gets an existing game component or a new child holding one. An art field gets a blank. A
		/// parameterless serializable class gets a new instance, and its own fields are filled in
		/// turn. Strings, arrays and lists come out empty.
		/// </summary>
		static object MakeValue(Type type, string name, GameObject host, int depth, List<Component> known)
		{
			if (type == typeof(string))
			{
				return "";
			}
			if (type.IsArray)
			{
				return Array.CreateInstance(type.GetElementType(), 0);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(type);
			}
			if (type == typeof(GameObject))
			{
				GameObject child = Child(host, name);
				string lower = name.ToLowerInvariant();
				// Fields such as bulletPrefab or rowTemplate get an inactive child, so the
				// template neither wakes nor runs in the scene. Its clones copy that inactive
				// state.
				if (lower.Contains("prefab") || lower.Contains("template") || TemplateFields.Contains(name))
				{
					child.selfActive = false;
				}
				return child;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				// Depth counts the nested objects filled so far. Beyond 3 levels a component field
				// stays null, which bounds the chain of children made for components that point on
				// to further component types.
				if (type.IsAbstract || type.IsInterface || depth > 3)
				{
					return null;
				}
				if (!IsEngineType(type))
				{
					// A game component field takes the first component of that type already in
					// this build, so every field naming the same manager type shares one instance.
					// Only when none exists is a child made; it then joins the known list for
					// later fields.
					Component existing = known.FirstOrDefault(c => type.IsInstanceOfType(c));
					if (existing != null)
					{
						return existing;
					}
				}
				GameObject child = Child(host, name);
				Component comp = child.AddComponent(type);
				if (!IsEngineType(type))
				{
					known.Add(comp);
					FillFields(comp, child, depth + 1, known);
				}
				return comp;
			}
			if (IsArt(type))
			{
				return Blank(type, name);
			}
			if (type.IsClass && !type.IsAbstract && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(type) && depth <= 3)
			{
				object plain = Activator.CreateInstance(type);
				if (!IsEngineType(type))
				{
					FillFields(plain, host, depth + 1, known);
				}
				return plain;
			}
			return null;
		}

		static GameObject Child(GameObject host, string name)
		{
			GameObject child = new GameObject(name);
			child.isAsset = host.isAsset;
			child.transform.SetParent(host.transform, false);
			return child;
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> placement)
		{
			if ((object)original == null || original.destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject || original is Component)
			{
				GameObject source = original as GameObject ?? ((Component)original).gameObject;
				Dictionary<object, object> map = new Dictionary<object, object>();
				bool nested = building > 0;
				building++;
				GameObject copy;
				try
				{
					copy = CloneTree(source, map, nested);
					foreach (KeyValuePair<object, object> pair in map.ToArray())
					{
						if (pair.Key is Component from)
						{
							CopyFields(from, (Component)pair.Value, map);
						}
					}
				}
				finally
				{
					building--;
				}
				copy.name = source.name + "(Clone)";
				if (placement != null)
				{
					copy.transform.position = placement.Item1;
					copy.transform.rotation = placement.Item2;
				}
				if (parent != null)
				{
					copy.transform.SetParent(parent, placement != null || worldPositionStays);
				}
				if (building == 0)
				{
					Activate(copy);
				}
				return (Object)map[original];
			}
			Object art = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			art.name = original.name + "(Clone)";
			return art;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, bool nested)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.selfActive = source.selfActive;
			copy.isAsset = nested && buildingAsset;
			if (!nested)
			{
				built.Remove(copy);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform t)
				{
					Transform ct = copy.transform;
					ct.localPosition = t.localPosition;
					ct.localRotation = t.localRotation;
					ct.localScale = t.localScale;
					map[c] = ct;
				}
				else if (!c.destroyed)
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.owner = copy;
					copy.components.Add(cc);
					if (cc is MonoBehaviour mb)
					{
						behaviours.Add(mb);
					}
					map[c] = cc;
				}
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map, nested);
				cc.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b)
			{
				((Behaviour)to).enabled = b.enabled;
			}
			if (from is Transform)
			{
				if (from is RectTransform rf)
				{
					RectTransform rt = (RectTransform)to;
					rt.sizeDelta = rf.sizeDelta;
					rt.pivot = rf.pivot;
					rt.anchorMin = rf.anchorMin;
					rt.anchorMax = rf.anchorMax;
				}
				return;
			}
			CopyObjectFields(from, to, map, IsEngineType(from.GetType()));
		}

		static void CopyObjectFields(object from, object to, Dictionary<object, object> map, bool allFields)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsStatic || f.IsLiteral || (!allFields && !IsSerialized(f)))
					{
						continue;
					}
					object value = CloneValue(f.GetValue(from), map, allFields);
					if (value != Skip)
					{
						f.SetValue(to, value);
					}
				}
			}
		}

		static object CloneValue(object value, Dictionary<object, object> map, bool allFields)
		{
			// A listener set in the editor on a component of the copied tree calls that component's copy.
			if (value is Delegate call && call.Target is Object && map.TryGetValue(call.Target, out object target))
			{
				return Delegate.CreateDelegate(call.GetType(), target, call.Method);
			}
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Delegate)
			{
				return value;
			}
			if (map.TryGetValue(value, out object mapped))
			{
				return mapped;
			}
			if (value is Object)
			{
				return value;
			}
			Type type = value.GetType();
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CloneValue(array.GetValue(i), map, allFields), i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					copy.Add(CloneValue(item, map, allFields));
				}
				return copy;
			}
			if (type.IsValueType)
			{
				return value;
			}
			// A serializable plain class is copied into a new instance, field by field, rather
			// than shared. For game components, a value of any other type that the engine would
			// not serialize is skipped, so the copy keeps its own initial value. Engine components
			// have all their fields copied, so such a value is shared by reference.
			if (type.IsSerializable && !type.IsGenericType && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object copy = Activator.CreateInstance(type, true);
				map[value] = copy;
				CopyObjectFields(value, copy, map, allFields || IsEngineType(type));
				return copy;
			}
			return allFields ? value : Skip;
		}

		// A value the engine would not serialize: the copy keeps its own initial value.
		static readonly object Skip = new object();
	}
}
