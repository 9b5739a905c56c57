using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	/// <summary>Starts the example's scene and runs its first frame: fresh, on empty preferences and
	/// a fixed seed, or as the next start of the game, keeping what was saved.</summary>
	public static void Start(string scene, bool fresh = true)
	{
		if (fresh)
		{
			Host.SetScreen(800, 480);
			Host.sceneBuilder = Scenes.Build;
			Host.Reset(null, 7);
		}
		Host.Load(scene);
		Host.Frame(1 / 30f);
	}

	/// <summary>Typed commands, as the player gives them to the example.</summary>
	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Program.Do(c), c);
	}

	public static bool Shows(string text)
	{
		return Host.screen.Any(i => i.text.Contains(text));
	}

	public static GuiItem Item(string text)
	{
		return Host.screen.First(i => i.text.Contains(text));
	}

	public static T Get<T>(string name) where T : Component
	{
		return Host.Find<T>(name);
	}

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	public static int Count(string name)
	{
		return Host.objects.Count(o => o.name == name);
	}

	public static PlayerController Plane
	{
		get { return Get<PlayerController>("Player"); }
	}

	/// <summary>A copy of a scene's prefab placed in the world, after the frame in which it starts.</summary>
	public static GameObject Spawn(Transform prefab, float x, float y)
	{
		GameObject go = ((Transform)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity)).gameObject;
		Host.Frame(1 / 30f);
		return go;
	}
}
