// Stand-in for the Unity engine's social platform (it signs no one in) and its Android bridge (there is
// no Android here: calls are recorded, and starting an activity prints the intent).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social: sign-in refused");
				callback(false);
			}
		}

		public static ILocalUser localUser { get; } = new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) { Debug.Log("Social: score " + score + " refused"); callback(false); }
		public static void ReportProgress(string achievement, double progress, Action<bool> callback) { callback(false); }
		public static void ShowLeaderboardUI() { }
	}

	public class AndroidJavaObject
	{
		protected readonly string className;
		private readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T GetStatic<T>(string field)
		{
			// A string field gives its own name here, and any other type a new object named after
			// it; Unity reads the value of the Java static field.
			return (T)(typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(className + "." + field));
		}

		public T Call<T>(string method, params object[] args)
		{
			Call(method, args);
			return this is T ? (T)(object)this : default(T);
		}

		public void Call(string method, params object[] args)
		{
			calls.Add(method + "(" + string.Join(", ", args) + ")");
			if (method == "startActivity")
				Debug.Log("Android: startActivity " + string.Join(" ", ((AndroidJavaObject)args[0]).calls));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
