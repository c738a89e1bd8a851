// Stand-in for the Unity host's own part (the player loop and the scene loader), used by the example
// and the tests alone: the build list with a builder a scene, loads, frames, input and prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static double time;
		internal static int frame;
		static bool loading;
		static readonly Queue<string> pendingLoads = new Queue<string>();
		static readonly Dictionary<int, string> buildList = new Dictionary<int, string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static bool fire;
		internal static List<Vector2> touches = new List<Vector2>();
		static HashSet<KeyCode> nextKeysUp = new HashSet<KeyCode>();
		static bool nextFire;
		static List<Vector2> nextTouches = new List<Vector2>();

		// The textures GUI.DrawTexture drew in the last frame.
		public static readonly List<Texture> draws = new List<Texture>();

		public static void AddScene(int index, string name, Action build)
		{
			buildList[index] = name;
			builders[name] = build;
		}

		public static void Frame(float seconds = 1 / 60f)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			keysUp = nextKeysUp;
			nextKeysUp = new HashSet<KeyCode>();
			fire = nextFire;
			nextFire = false;
			touches = nextTouches;
			nextTouches = new List<Vector2>();
			draws.Clear();

			List<MonoBehaviour> scripts = Live();
			foreach (MonoBehaviour script in scripts.Where(s => !s.started))
			{
				if (!script.live) continue;
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script.live && script.started) Call(script, "Update");
			}
			foreach (Invocation call in invokes.Where(i => i.due <= time && i.frame < frame).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(call);
				if (call.target) Call(call.target, call.method);
			}
			foreach (MonoBehaviour script in Live())
			{
				if (script.live && script.started) Call(script, "OnGUI");
			}

			foreach (Object obj in destroyQueue.ToList()) Remove(obj);
			destroyQueue.Clear();
			while (pendingLoads.Count > 0) Load(pendingLoads.Dequeue());
		}

		// Frames of 1/60 s for the given unscaled time.
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += 1 / 60f) Frame();
		}

		public static void ReleaseKey(KeyCode key)
		{
			nextKeysUp.Add(key);
		}

		public static void PressFire()
		{
			nextFire = true;
		}

		public static void Touch(Vector2 position)
		{
			nextTouches.Add(position);
		}

		// Takes the object and its children out of the scene: Find does not see them and their scripts do not run.
		public static GameObject MakePrefab(GameObject prefab)
		{
			scene.Remove(prefab);
			prefab.inScene = false;
			foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
			return prefab;
		}

		public static void Reset()
		{
			scene.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			buildList.Clear();
			builders.Clear();
			draws.Clear();
			time = 0;
			frame = 0;
			pendingLoads.Clear();
			nextKeysUp.Clear();
			nextFire = false;
			nextTouches.Clear();
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
		}

		internal static void RequestLoad(int index)
		{
			RequestLoad(buildList[index]);
		}

		// Each load asked for in a frame takes place at its end, in the order asked.
		internal static void RequestLoad(string name)
		{
			pendingLoads.Enqueue(name);
		}

		// Empties the scene (not the prefabs) and builds the named one: the first load, or a requested one at the end of a frame.
		public static void Load(string name)
		{
			foreach (GameObject g in scene.ToList()) Remove(g, false);
			scene.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = buildList.First(p => p.Value == name).Key;
			loading = true;
			try
			{
				builders[name]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList()) Refresh(g);
		}

		static List<MonoBehaviour> Live()
		{
			return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.live).ToList();
		}

		static void Remove(Object obj, bool detach = true)
		{
			obj.destroyed = true;
			if (obj is Component component) component.gameObject.components.Remove(component);
			if (obj is GameObject g)
			{
				scene.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
				foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject, false);
				if (detach && g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
			}
		}

		// Awake once when a script first becomes active, OnEnable each time it becomes enabled and active.
		internal static void Refresh(GameObject g)
		{
			if (loading || !g.inScene || g.destroyed) return;
			foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (g.activeInHierarchy && !script.awoken)
				{
					script.awoken = true;
					Call(script, "Awake");
				}
				bool live = script.enabled && g.activeInHierarchy && !script.destroyed;
				if (live && !script.live)
				{
					script.live = true;
					Call(script, "OnEnable");
				}
				else if (!live) script.live = false;
			}
			foreach (Transform child in g.transform.children.ToList()) Refresh(child.gameObject);
		}

		// Calls a message by name, whatever its access.
		internal static void Call(MonoBehaviour script, string name)
		{
			if (!methods.TryGetValue((script.GetType(), name), out MethodInfo method))
			{
				for (Type t = script.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(script.GetType(), name)] = method;
			}
			if (method != null) method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
