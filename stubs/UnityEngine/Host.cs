// Stand-in for the Unity engine (not Unity itself): the host's side. It holds the scene, runs the frame
// loop and the scripts' messages, and gives the example and the tests the player's controls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static string sceneToLoad;

		/// <summary>Makes the scene asked for by name ("0", "1", "Toturial"...) in an empty world.</summary>
		public static Action<string> sceneBuilder;
		public static bool quit;
		public static string scene;
		public static readonly List<string> log = new List<string>();
		/// <summary>What the last OnGUI pass drew.</summary>
		public static List<GuiItem> screen = new List<GuiItem>();

		/// <summary>A fresh start: empty world, time at 0, preferences from the file named (or in memory).</summary>
		public static void Reset(string prefsFile, int seed)
		{
			Clear();
			PlayerPrefs.Load(prefsFile);
			Random.rng = new System.Random(seed);
			Time.time = 0;
			Time.timeScale = 1;
			quit = false;
			log.Clear();
			screen = new List<GuiItem>();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		static void Clear()
		{
			objects.Clear();
			destroyQueue.Clear();
			Physics2D.ignored.Clear();
			Physics2D.contacts.Clear();
			touches.Clear();
			sceneToLoad = null;
		}

		public static void Load(string name)
		{
			Clear();
			int index;
			if (int.TryParse(name, out index)) Application.loadedLevel = index;
			scene = name;
			sceneBuilder(name);
		}

		/// <summary>Takes a built object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}

		public static T Find<T>(string name) where T : Component
		{
			GameObject go = GameObject.Find(name);
			return go == null ? null : go.GetComponent<T>();
		}

		internal static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		// Calls a script's message by name, private ones too, with the value converted to the
		// parameter's type. Says whether the script has that message.
		internal static bool Call(MonoBehaviour target, string name, object arg = null)
		{
			Tuple<Type, string> key = Tuple.Create(target.GetType(), name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = null;
				for (Type t = key.Item1; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == name && c.GetParameters().Length <= 1) m = c;
				methods[key] = m;
			}
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				m.Invoke(target, ps.Length == 0 ? null : new[] { arg is IConvertible ? Convert.ChangeType(arg, ps[0].ParameterType) : arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (Object copy in map.Values)
			{
				if (!(copy is MonoBehaviour)) continue;
				for (Type t = copy.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(copy) as Object;
						if (v != null && map.ContainsKey(v)) f.SetValue(copy, map[v]);
					}
			}
			foreach (Object copy in map.Values)
				if (copy is MonoBehaviour) Awake((MonoBehaviour)copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components)
				if (!(c is Transform)) go.components.Add((Component)(map[c] = c.CloneFor(go)));
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
		}

		static IEnumerable<MonoBehaviour> Scripts(bool enabledOnly)
		{
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour && (!enabledOnly || ((MonoBehaviour)c).enabled) && o.activeInHierarchy) yield return (MonoBehaviour)c;
		}

		/// <summary>One frame of the given step: Awake, Start, Update, physics, one OnGUI pass, then
		/// what was destroyed goes and a scene asked for is loaded.</summary>
		public static void Frame(float step)
		{
			Reap();
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Scripts(false)) if (!b.awoken) Awake(b);
			foreach (MonoBehaviour b in Scripts(true))
				if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Scripts(true)) if (b.started) Call(b, "Update");
			foreach (MonoBehaviour b in Scripts(true)) if (b.started) Call(b, "FixedUpdate");
			Physics2D.Step(Time.deltaTime);
			GUI.record.Clear();
			GUI.enabled = true;
			foreach (MonoBehaviour b in Scripts(true)) if (b.started) Call(b, "OnGUI");
			screen = new List<GuiItem>(GUI.record);
			GUI.tap = null;
			keysUp.Clear();
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended) touches.RemoveAt(i);
				else { t.phase = TouchPhase.Stationary; touches[i] = t; }
			}
			Reap();
			if (sceneToLoad != null) Load(sceneToLoad);
		}

		// Removes what is due to be destroyed: at the end of each frame, and before the next one for
		// what was destroyed outside the frame loop.
		static void Reap()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				Remove(d.Key);
			}
		}

		static void Remove(Object obj)
		{
			Component c = obj as Component;
			if (c != null) { c.gameObject.components.Remove(c); return; }
			GameObject go = (GameObject)obj;
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform) Remove(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !quit; t += 1 / 30f) Frame(1 / 30f);
		}

		/// <summary>Taps the Nth button of the last pass whose text or texture name starts with the text;
		/// the tap lands in the next pass on the enabled button under that point.</summary>
		public static bool Tap(string text, int n = 1)
		{
			foreach (GuiItem item in screen)
				if (item.kind == "Button" && item.text.StartsWith(text) && --n == 0)
				{
					GUI.tap = new Vector2(item.rect.x + item.rect.width / 2, item.rect.y + item.rect.height / 2);
					return true;
				}
			return false;
		}

		public static void Release(KeyCode key) { keysUp.Add(key); }

		public static void TouchDown(int finger, Vector2 position)
		{
			touches.Add(new Touch { fingerId = finger, position = position, phase = TouchPhase.Began });
		}

		public static void TouchMove(int finger, Vector2 position) { SetTouch(finger, position, TouchPhase.Moved); }

		public static void TouchUp(int finger)
		{
			Touch t = touches.Find(x => x.fingerId == finger);
			SetTouch(finger, t.position, TouchPhase.Ended);
		}

		static void SetTouch(int finger, Vector2 position, TouchPhase phase)
		{
			int i = touches.FindIndex(x => x.fingerId == finger);
			if (i >= 0) touches[i] = new Touch { fingerId = finger, position = position, phase = phase };
		}
	}
}
