// Stand-in for Unity's 2D physics, plain: bodies keep and integrate their velocities, colliders
// have world bounds, rays and lines hit the nearest collider on the layer mask (a polygon on its
// edges), and triggers get OnTriggerEnter2D then OnTriggerStay2D. One contact rule: a wheel on the
// ground rolls, sharing one rim speed with its joint's body. No gravity, other contacts or
// friction: a car on flat ground drives along it and never leaves it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float drag;
		public float mass = 1f;
		public Vector2 centerOfMass;
		public bool fixedAngle;

		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector2 force) { AddForce(transform.rotation * (Vector3)force); }
		/// <summary>
		/// Torque is divided by mass here. Unity divides by the body's rotational inertia, so the
		/// same torque spins a body at a different rate there.
		/// </summary>
		public void AddTorque(float torque) { if (!fixedAngle) angularVelocity += torque / mass * Time.fixedDeltaTime * Mathf.Rad2Deg; }

		internal void Step(float dt)
		{
			// No gravity is added here. Unity adds Physics2D.gravity times the body's gravity
			// scale each step, so in this stub a body moves only by the velocity it is given.
			velocity *= 1f / (1f + drag * dt);
			transform.position += (Vector3)(velocity * dt);
			if (fixedAngle) angularVelocity = 0;
			else transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public abstract Bounds bounds { get; }

		protected Bounds WorldBox(Vector2 min, Vector2 max)
		{
			Bounds b = new Bounds(transform.TransformPoint(new Vector3(min.x, min.y, 0)), Vector3.zero);
			b.Encapsulate(transform.TransformPoint(new Vector3(max.x, min.y, 0)));
			b.Encapsulate(transform.TransformPoint(new Vector3(min.x, max.y, 0)));
			b.Encapsulate(transform.TransformPoint(new Vector3(max.x, max.y, 0)));
			return b;
		}

		internal virtual float? Intersect(Vector2 origin, Vector2 dir, float distance, out Vector2 normal)
		{
			// Slab test against the world box.
			Bounds b = bounds;
			float tMin = 0, tMax = distance;
			normal = -dir;
			for (int axis = 0; axis < 2; axis++)
			{
				float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
				float lo = b.min[axis], hi = b.max[axis];
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return null; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float sign = -1;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1; }
				if (t1 > tMin) { tMin = t1; normal = axis == 0 ? new Vector2(sign, 0) : new Vector2(0, sign); }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return null;
			}
			return tMin;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds { get { return WorldBox(-size / 2, size / 2); } }
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		public override Bounds bounds
		{
			get { return WorldBox(new Vector2(points.Min(p => p.x), points.Min(p => p.y)), new Vector2(points.Max(p => p.x), points.Max(p => p.y))); }
		}

		static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

		/// <summary>The nearest of its edges in world space, with that edge's normal facing the ray.</summary>
		internal override float? Intersect(Vector2 origin, Vector2 dir, float distance, out Vector2 normal)
		{
			float? best = null;
			normal = -dir;
			for (int i = 0; i < points.Length; i++)
			{
				Vector2 a = transform.TransformPoint(points[i]), edge = (Vector2)transform.TransformPoint(points[(i + 1) % points.Length]) - a;
				float den = Cross(dir, edge);
				if (Math.Abs(den) < 1e-8f) continue;
				float t = Cross(a - origin, edge) / den, u = Cross(a - origin, dir) / den;
				if (t < 0 || t > distance || u < 0 || u > 1 || t >= (best ?? float.MaxValue)) continue;
				best = t;
				normal = new Vector2(edge.y, -edge.x).normalized;
				if (Vector2.Dot(normal, dir) > 0) normal = -normal;
			}
			return best;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(2, 2, 0) * WorldRadius); } }
	}

	public struct JointSuspension2D { public float dampingRatio, frequency, angle; }

	public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
	public class SpringJoint2D : Joint2D
	{
		public Vector2 connectedAnchor;
		public float distance = 1f, frequency = 1f;
	}
	public class WheelJoint2D : Joint2D { public JointSuspension2D suspension; }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal;
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static IEnumerable<Collider2D> Colliders()
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			Vector2 dir = direction.normalized;
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float? t = c.Intersect(origin, dir, distance, out Vector2 normal);
				if (t == null || t.Value >= bestT) continue;
				bestT = t.Value;
				best = new RaycastHit2D { collider = c, point = origin + dir * t.Value, normal = normal };
			}
			return best;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}

		/// <summary>One physics step: wheels on the ground roll, bodies move by their velocities, then triggers are told of overlaps.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (WheelJoint2D joint in go.GetComponents<WheelJoint2D>()) if (joint.enabled) Roll(joint);
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>()) body.Step(dt);

			Collider2D[] all = Colliders().ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Collider2D trigger in all.Where(c => c.isTrigger))
				foreach (Collider2D other in all)
				{
					// Pairs under one root are skipped, and neither side needs a Rigidbody2D.
					// Unity sends trigger messages only when one side has a body, and skips only
					// colliders on the same body.
					if (other == trigger || other.transform.root == trigger.transform.root) continue;
					Bounds a = trigger.bounds, b = other.bounds;
					// Overlap is tested on the axis-aligned world boxes, so a circle or a rotated
					// polygon counts as touching wherever its box does. Unity tests the shapes
					// themselves.
					if (a.min.x > b.max.x || a.max.x < b.min.x || a.min.y > b.max.y || a.max.y < b.min.y) continue;
					now.Add((trigger, other));
					string message = touching.Contains((trigger, other)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					if (trigger) Tell(trigger.gameObject, message, other);
					if (other && trigger) Tell(other.gameObject, message, trigger);
				}
			// A pair that stopped overlapping is just dropped and gets no OnTriggerExit2D. Unity
			// sends that message when a trigger contact ends.
			touching = now;
		}

		/// <summary>A wheel with a non-trigger collider just below it and the joint's body share one rim speed, by mass; a locked wheel brakes.</summary>
		static void Roll(WheelJoint2D joint)
		{
			Rigidbody2D body = joint.GetComponent<Rigidbody2D>(), wheel = joint.connectedBody;
			CircleCollider2D circle = wheel != null ? wheel.GetComponent<CircleCollider2D>() : null;
			if (body == null || circle == null) return;
			float r = circle.WorldRadius;
			Vector2 centre = circle.transform.position;
			if (!Colliders().Any(c => !c.isTrigger && c.gameObject != wheel.gameObject && c.Intersect(centre, -Vector2.up, r + 0.1f, out _) != null)) return;
			float v = (body.mass * body.velocity.x - wheel.mass * wheel.angularVelocity * Mathf.Deg2Rad * r) / (body.mass + wheel.mass);
			body.velocity = new Vector2(v, body.velocity.y);
			if (!wheel.fixedAngle) wheel.angularVelocity = -v / r * Mathf.Rad2Deg;
		}

		static void Tell(GameObject go, string message, Collider2D other)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				if (mb.awoken) Engine.Call(mb, message, other);
		}
	}
}
