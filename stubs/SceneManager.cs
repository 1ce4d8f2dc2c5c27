// Stand-in for the Unity engine's player loop and scene loading, with the few calls its host makes:
// a scene registry (Register, Open), a frame pump (Frame) and a way to keep a prefab out of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		class Scheduled
		{
			public MonoBehaviour target;
			public string method;
			public long due;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<Scheduled> scheduled = new List<Scheduled>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> waiting = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static string pendingScene;
		static int building;

		/// <summary>
		/// Game time in milliseconds.
		/// </summary>
		public static long time { get; private set; }
		public static string loadedScene { get; private set; } = "";

		/// <summary>
		/// True while a coroutine waits for a later frame or a behaviour for its Start.
		/// </summary>
		public static bool busy
		{
			get { return waiting.Count > 0 || LiveBehaviours().Any(b => !b.started); }
		}

		/// <summary>
		/// Empties the engine: no objects, scenes, timers or saved preferences.
		/// </summary>
		public static void Reset()
		{
			roots = new List<GameObject>();
			sceneNames.Clear();
			builders.Clear();
			scheduled = new List<Scheduled>();
			waiting = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
			pendingScene = null;
			building = 0;
			time = 0;
			loadedScene = "";
			PlayerPrefs.DeleteAll();
		}

		public static void Register(string sceneName, Action builder)
		{
			sceneNames.Add(sceneName);
			builders[sceneName] = builder;
		}

		/// <summary>
		/// Opens the host's first scene: Unity sends no OnLevelWasLoaded for it.
		/// </summary>
		public static void Open(string sceneName)
		{
			Load(sceneName, false);
		}

		internal static void RequestLoad(string sceneName)
		{
			pendingScene = sceneName;
		}

		public static int SceneIndex(string sceneName)
		{
			return sceneNames.IndexOf(sceneName);
		}

		/// <summary>
		/// Takes an object out of the scene, so it only serves as the original of Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			roots.Remove(go);
			return go;
		}

		public static GameObject[] GetRootGameObjects()
		{
			return roots.ToArray();
		}

		/// <summary>
		/// Every scene object, each root followed by its children.
		/// </summary>
		public static IEnumerable<GameObject> All()
		{
			return roots.ToList().SelectMany(Tree);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
		}

		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			return All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed).ToList();
		}

		/// <summary>
		/// Awake (once) then OnEnable for every component of the object and its active children.
		/// </summary>
		internal static void Activate(GameObject go)
		{
			if (building > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) Wake(c);
			foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (building > 0 || !c.gameObject.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Send(c, "OnEnable");
		}

		internal static void Send(Component c, string methodName, params object[] args)
		{
			if (c.destroyed) return;
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
				if (m == null) continue;
				try
				{
					m.Invoke(c, args);
				}
				catch (TargetInvocationException e)
				{
					Debug.Log("Exception in " + c.GetType().Name + "." + methodName + ": " + e.InnerException);
				}
				return;
			}
		}

		internal static void Schedule(MonoBehaviour target, string methodName, float delay)
		{
			scheduled.Add(new Scheduled { target = target, method = methodName, due = time + (long)Math.Round(delay * 1000) });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Step(owner, routine);
		}

		/// <summary>
		/// Runs a coroutine to its next yield; it goes on in the next frame, when the WWW it may
		/// yield is done.
		/// </summary>
		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) waiting.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
		}

		/// <summary>
		/// One frame of the player loop: Start, Update, due Invokes, coroutines, LateUpdate, then a
		/// scene load asked for during the frame.
		/// </summary>
		public static void Frame(float seconds)
		{
			time += (long)Math.Round(seconds * 1000);
			foreach (MonoBehaviour b in LiveBehaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in LiveBehaviours().Where(b => b.started)) Send(b, "Update");
			List<Scheduled> due = scheduled.Where(s => s.due <= time).OrderBy(s => s.due).ToList();
			scheduled = scheduled.Except(due).ToList();
			foreach (Scheduled s in due) Send(s.target, s.method);
			List<KeyValuePair<MonoBehaviour, IEnumerator>> resumed = waiting;
			waiting = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> r in resumed)
				if (!r.Key.destroyed) Step(r.Key, r.Value);
			foreach (MonoBehaviour b in LiveBehaviours()) Send(b, "LateUpdate");
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				Load(next, true);
			}
		}

		static void Load(string sceneName, bool sendLoaded)
		{
			foreach (GameObject kept in All().Where(g => g.kept && g.transform.parent != null).ToList())
				kept.transform.SetParent(null, false);
			foreach (GameObject root in roots.Where(g => !g.kept).ToList()) Destroy(root);
			scheduled.RemoveAll(s => s.target.destroyed);
			loadedScene = sceneName;
			List<GameObject> before = roots.ToList();
			building++;
			builders[sceneName]();
			building--;
			foreach (GameObject root in roots.Except(before).ToList()) Activate(root);
			if (sendLoaded)
				foreach (MonoBehaviour b in LiveBehaviours()) Send(b, "OnLevelWasLoaded", SceneIndex(sceneName));
		}

		internal static void Destroy(Object o)
		{
			if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (GameObject g in Tree(go).ToList())
			{
				g.destroyed = true;
				g.components.ForEach(x => x.destroyed = true);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
		}

		/// <summary>
		/// Copies an object with its children and components. Public fields are copied as Unity
		/// serializes them, and references into the original are pointed at their copies.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = Object.GameObjectOf(original);
			Dictionary<object, object> map = new Dictionary<object, object>();
			building++;
			GameObject copy = CopyTree(source, null, map);
			building--;
			foreach (KeyValuePair<object, object> pair in map.ToList())
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
			}
			Activate(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Events.UnityEvent e) return e.CopyFor(map);
			if (value is Array a)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(MapValue(a.GetValue(i), map), i);
				return b;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}
	}
}
