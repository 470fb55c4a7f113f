// Stand-in for the Unity engine's 2D physics: bodies that fall and move, box colliders, a floor that
// holds bodies up, contact and trigger messages, and raycasts. Only what the game's scripts, the
// example and the tests call. A plain replacement, not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		internal Vector2 force;

		/// <summary>A Force is added up and applied in the next step; an Impulse at once.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse)
				velocity += force * (1f / mass);
			else
				this.force += force;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();
		internal virtual Vector2 half => new Vector2(0f, 0f);
		internal Vector2 center => transform.position;

		internal bool Touches(Collider2D other, float slack) =>
			Math.Abs(center.x - other.center.x) <= half.x + other.half.x + slack && Math.Abs(center.y - other.center.y) <= half.y + other.half.y + slack;

		/// <summary>Where along the ray the box is entered, or null when the ray misses it.</summary>
		internal float? Entered(Vector2 origin, Vector2 direction)
		{
			float enter = 0f, leave = float.MaxValue;
			float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, c = { center.x, center.y }, h = { half.x, half.y };
			for (int i = 0; i < 2; i++)
			{
				if (d[i] == 0f)
				{
					if (Math.Abs(o[i] - c[i]) > h[i])
						return null;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				leave = Math.Min(leave, Math.Max(t1, t2));
			}
			return enter <= leave ? enter : (float?)null;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		internal override Vector2 half => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2f, Math.Abs(size.y * transform.lossyScale.y) / 2f);
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		public const float gravity = 9.81f;
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		internal static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>The nearest active collider on a layer in the mask that the segment crosses.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = distance;
			foreach (Collider2D c in Engine.Components<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float? at = c.Entered(origin, direction);
				if (at <= nearest)
				{
					nearest = at.Value;
					hit.collider = c;
				}
			}
			return hit;
		}

		internal static void Step(float dt)
		{
			List<Collider2D> all = Engine.Components<Collider2D>().Where(c => c.enabled).ToList();
			foreach (Rigidbody2D b in Engine.Components<Rigidbody2D>())
			{
				b.velocity += b.force * (dt / b.mass);
				b.force = new Vector2(0f, 0f);
				b.velocity.y -= gravity * b.gravityScale * dt;
				b.transform.position += (Vector3)(b.velocity * dt);

				// A body that sinks into a collider with no body (the floor) is put back on its top.
				foreach (Collider2D mine in all.Where(c => !c.isTrigger && c.body == b))
					foreach (Collider2D floor in all.Where(c => !c.isTrigger && c.body == null))
					{
						float top = floor.center.y + floor.half.y;
						float sink = top - (mine.center.y - mine.half.y);
						if (sink > 0f && mine.center.y > top && Math.Abs(mine.center.x - floor.center.x) < mine.half.x + floor.half.x)
						{
							b.transform.position += new Vector3(0f, sink);
							b.velocity.y = Math.Max(b.velocity.y, 0f);
						}
					}
			}

			var touching = new HashSet<(Collider2D, Collider2D)>();
			var touchingTriggers = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], c = all[j];
					if (a.body == c.body || !a.Touches(c, 0.01f))
						continue;
					if (a.isTrigger || c.isTrigger)
					{
						touchingTriggers.Add((a, c));
						if (!triggers.Contains((a, c)))
						{
							Engine.Send(a.gameObject, "OnTriggerEnter2D", c);
							Engine.Send(c.gameObject, "OnTriggerEnter2D", a);
						}
					}
					else
					{
						touching.Add((a, c));
						Engine.Send(a.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = c.gameObject });
						Engine.Send(c.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			foreach ((Collider2D a, Collider2D c) in contacts.Where(p => !touching.Contains(p)))
			{
				Engine.Send(a.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = c.gameObject });
				Engine.Send(c.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = a.gameObject });
			}
			contacts = touching;
			triggers = touchingTriggers;
		}
	}
}
