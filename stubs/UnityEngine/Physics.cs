// Stand-in for the Unity engine (not Unity itself): plain 2D physics. Bodies move by their velocity and
// fall by gravity; colliders are axis-aligned boxes that report contacts; a body stops at a fixed box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector2 halfSize { get { return Vector2.zero; } }

		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody2D != null) return t.rigidbody2D;
				return null;
			}
		}

		internal bool Overlaps(Collider2D other)
		{
			Vector2 d = (Vector2)transform.position - (Vector2)other.transform.position;
			return Math.Abs(d.x) < halfSize.x + other.halfSize.x && Math.Abs(d.y) < halfSize.y + other.halfSize.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 halfSize { get { return size / 2; } }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics2D
	{
		internal static readonly List<Tuple<Collider2D, Collider2D>> ignored = new List<Tuple<Collider2D, Collider2D>>();
		internal static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static readonly HashSet<int> ignoredLayers = new HashSet<int>();

		// Set by the project's physics settings (here, the host's scene builder).
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			// A false ignore is not acted on in this stub, so it never undoes an earlier call,
			// unlike Unity, where false turns collisions between the two layers back on.
			if (ignore) ignoredLayers.Add(layer1 * 32 + layer2);
		}

		public static void IgnoreCollision(Collider2D a, Collider2D b)
		{
			ignored.Add(Tuple.Create(a, b));
		}

		internal static bool Ignores(Collider2D a, Collider2D b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return ignoredLayers.Contains(la * 32 + lb) || ignoredLayers.Contains(lb * 32 + la)
				|| ignored.Contains(Tuple.Create(a, b)) || ignored.Contains(Tuple.Create(b, a));
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Colliders().FindAll(c =>
			{
				Vector2 p = c.transform.position, h = c.halfSize;
				Vector2 near = new Vector2(Mathf.Clamp(point.x, p.x - h.x, p.x + h.x), Mathf.Clamp(point.y, p.y - h.y, p.y + h.y));
				return (near - point).magnitude <= radius;
			}).ToArray();
		}

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject o in Host.objects)
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is Collider2D && ((Collider2D)c).enabled) all.Add((Collider2D)c);
			return all;
		}

		// One physics step: bodies move, then every pair of touching boxes with a body between them
		// hears of it, Enter in the first frame and Stay after; a trigger hears OnTriggerEnter2D once.
		internal static void Step(float dt)
		{
			foreach (GameObject o in Host.objects.ToArray())
			{
				Rigidbody2D rb = o.rigidbody2D;
				if (rb == null || !o.activeInHierarchy) continue;
				rb.velocity = rb.velocity + new Vector2(0, -9.81f * rb.gravityScale * dt);
				o.transform.position = o.transform.position + (Vector3)(rb.velocity * dt);
			}
			List<Collider2D> all = Colliders();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ba = a.body, bb = b.body;
					if ((ba == null && bb == null) || ba == bb || !a.Overlaps(b) || Ignores(a, b)) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					bool first = !contacts.Contains(pair);
					// Unlike Unity, this stub sends no OnTriggerStay2D, OnTriggerExit2D or
					// OnCollisionExit2D: a pair that stops touching simply drops out of contacts.
					if (a.isTrigger || b.isTrigger)
					{
						if (!first) continue;
						Tell(a.gameObject, "OnTriggerEnter2D", b);
						Tell(b.gameObject, "OnTriggerEnter2D", a);
					}
					else
					{
						string message = first ? "OnCollisionEnter2D" : "OnCollisionStay2D";
						Tell(a.gameObject, message, new Collision2D { gameObject = b.gameObject });
						Tell(b.gameObject, message, new Collision2D { gameObject = a.gameObject });
						if (Ignores(a, b)) continue;
						// Two boxes that both have bodies get the messages but are never pushed
						// apart here, unlike Unity, whose solver separates colliding dynamic
						// bodies.
						if (ba == null) PushOut(b, a);
						else if (bb == null) PushOut(a, b);
					}
				}
			}
			contacts = now;
		}

		// A body stops at a box that has none: it is moved out the shorter way, and stops moving into it.
		static void PushOut(Collider2D moving, Collider2D fixedBox)
		{
			Rigidbody2D rb = moving.body;
			if (rb == null || fixedBox.gameObject.destroyed) return;
			Vector2 d = (Vector2)moving.transform.position - (Vector2)fixedBox.transform.position;
			float x = moving.halfSize.x + fixedBox.halfSize.x - Math.Abs(d.x), y = moving.halfSize.y + fixedBox.halfSize.y - Math.Abs(d.y);
			Vector2 push = x < y ? new Vector2(Math.Sign(d.x) * x, 0) : new Vector2(0, Math.Sign(d.y) * y);
			rb.transform.position = rb.transform.position + (Vector3)push;
			if (x < y && rb.velocity.x * d.x < 0) rb.velocity = new Vector2(0, rb.velocity.y);
			if (x >= y && rb.velocity.y * d.y < 0) rb.velocity = new Vector2(rb.velocity.x, 0);
		}

		static void Tell(GameObject o, string message, object arg)
		{
			foreach (Component c in o.components.ToArray())
				if (c is MonoBehaviour) Host.Call((MonoBehaviour)c, message, arg);
		}
	}
}
