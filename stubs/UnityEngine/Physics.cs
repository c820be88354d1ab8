// Stand-in for the Unity engine (not Unity itself): 2D bodies, box colliders, triggers and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Moved by gravity, its velocity and forces each frame; mass 1.</summary>
	public class Rigidbody2D : Component
	{
		public bool simulated = true;
		public Vector2 velocity;

		public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
	}

	/// <summary>A box of this size around the object's position.</summary>
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		public Bounds bounds => new Bounds(transform.position, size);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).ToList();

		/// <summary>Moves the bodies, stops them at solid colliders and reports triggers entered.</summary>
		internal static void Simulate(float step)
		{
			List<Collider2D> colliders = Colliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.simulated).ToList())
			{
				body.velocity += gravity * step;
				body.transform.position += (Vector3)(body.velocity * step);
				Collider2D own = body.GetComponent<Collider2D>();
				if (own == null)
				{
					continue;
				}
				foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject))
				{
					Bounds a = own.bounds, b = other.bounds;
					float dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
					float dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
					if (dx <= 0 || dy <= 0)
					{
						continue;
					}
					if (own.isTrigger || other.isTrigger)
					{
						now.Add((own, other));
					}
					else if (dy <= dx)
					{
						body.transform.position += new Vector3(0, a.center.y < b.center.y ? -dy : dy);
						body.velocity.y = 0;
					}
					else
					{
						body.transform.position += new Vector3(a.center.x < b.center.x ? -dx : dx, 0);
						body.velocity.x = 0;
					}
				}
			}
			// Only OnTriggerEnter2D is sent here, once for each new pair, whereas Unity also sends
			// trigger stay and exit and collision messages for solid contacts.
			foreach ((Collider2D own, Collider2D other) in now.Where(pair => !touching.Contains(pair)).ToList())
			{
				own.SendMessage("OnTriggerEnter2D", other);
				other.SendMessage("OnTriggerEnter2D", own);
			}
			touching = now;
		}

		/// <summary>The nearest active collider on the mask's layers that the ray meets, one it starts in included.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// A miss keeps distance float.MaxValue with a null collider, whereas Unity's miss has
			// distance 0.
			var hit = new RaycastHit2D { distance = float.MaxValue };
			foreach (Collider2D collider in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Bounds box = collider.bounds;
				float enter = 0, exit = distance;
				foreach ((float o, float d, float min, float max) in new[] { (origin.x, direction.x, box.min.x, box.max.x), (origin.y, direction.y, box.min.y, box.max.y) })
				{
					if (d == 0)
					{
						exit = o < min || o > max ? -1 : exit;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter < hit.distance)
				{
					hit = new RaycastHit2D { collider = collider, distance = enter };
				}
			}
			return hit;
		}
	}
}
