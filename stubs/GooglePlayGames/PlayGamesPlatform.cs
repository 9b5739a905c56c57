// Stand-in for the Google Play Games plugin: the platform, the saved-state client interfaces and the
// argument check that the scripts use. Nobody is signed in here, so every report fails.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
		{
			callback(false);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);
	}

	public interface AppStateClient
	{
		void LoadState(int slot, OnStateLoadedListener listener);
		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	// The scripts name this namespace in a using and take nothing from it.
	internal static class MultiplayerNamespace { }
}

namespace GooglePlayGames.OurUtils
{
	public static class Misc
	{
		public static T CheckNotNull<T>(T value)
		{
			if (value == null) throw new ArgumentNullException();
			return value;
		}
	}
}
