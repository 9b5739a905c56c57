// Stand-in for the Unity engine (not Unity itself): art and sound are named blanks; renderers, sound
// sources, particles and GUI textures keep only the state that the scripts set and read.
namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture : Object { }
	public class AudioClip : Object { }
	public class GUIStyle { public int fontSize; }

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), box = new GUIStyle(), label = new GUIStyle();
	}

	public class Material { public Color color = Color.white; }

	public class Renderer : Component
	{
		private Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } }

		internal override Component CloneFor(GameObject owner)
		{
			Renderer c = (Renderer)base.CloneFor(owner);
			c.shared = null;
			return c;
		}
	}

	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class AudioSource : Component
	{
		public AudioClip clip, lastPlayed;
		public bool mute, isPlaying;
		public float pitch = 1;
		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void PlayOneShot(AudioClip shot) { lastPlayed = shot; }
	}

	public class ParticleSystem : Component
	{
		public int emitted;
		public void Emit(int count) { emitted += count; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}
}
