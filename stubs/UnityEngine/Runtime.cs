// Stand-in for the Unity engine (not Unity itself): time, screen, input, immediate-mode GUI, saved
// preferences and the application's scene loading.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
		public static int touchCount { get { return Host.touches.Count; } }
		public static Touch GetTouch(int index) { return Host.touches[index]; }
	}

	// One thing that an OnGUI pass drew: the record of a pass is the screen.
	public class GuiItem
	{
		public string kind, text;
		public Rect rect;
		public bool enabled;
		public override string ToString() { return kind + " " + text.Replace("\n", " ").Trim() + (enabled ? "" : " (disabled)"); }
	}

	public static class GUI
	{
		private static GUISkin current;
		private static readonly GUISkin defaultSkin = new GUISkin();
		internal static readonly List<GuiItem> record = new List<GuiItem>();
		internal static readonly Stack<Vector2> groups = new Stack<Vector2>();
		internal static Vector2? tap;
		public static bool enabled = true;
		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }

		static Rect Place(string kind, Rect r, string text)
		{
			foreach (Vector2 g in groups) { r.x += g.x; r.y += g.y; }
			record.Add(new GuiItem { kind = kind, text = text ?? "", rect = r, enabled = enabled });
			return r;
		}

		static string Name(Texture t) { return t == null ? "" : t.name; }

		public static bool Button(Rect position, string text)
		{
			Rect r = Place("Button", position, text);
			if (!enabled || tap == null || !r.Contains(tap.Value)) return false;
			tap = null;
			return true;
		}

		/// <summary>
		/// Records the texture's name as the button's text rather than drawing the image as Unity
		/// does.
		/// </summary>
		public static bool Button(Rect position, Texture image) { return Button(position, Name(image)); }
		public static void Box(Rect position, string text) { Place("Box", position, text); }
		public static void Label(Rect position, string text) { Place("Label", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Place("Texture", position, Name(image)); }
		/// <summary>
		/// The scale mode is ignored in this stub, which records the same item whatever it is;
		/// Unity uses it to fit the image to the rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
		public static void BeginGroup(Rect position) { groups.Push(new Vector2(position.x, position.y)); }
		public static void EndGroup() { groups.Pop(); }
	}

	// Kept in the text file that the host names (a line a key: name, type, value), else in memory.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : p[2];
			}
		}

		static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		/// <summary>
		/// Each set writes the whole file at once in this stub; Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Host.sceneToLoad = index.ToString(); }
		public static void LoadLevel(string name) { Host.sceneToLoad = name; }
		public static void Quit() { Host.quit = true; }
	}
}
