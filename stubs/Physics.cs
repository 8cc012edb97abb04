// Stand-in for the game engine's physics (UnityEngine): a basic rigid-body step with gravity, drag and
// torque, fixed joints that hand their forces on and break, world-axis box colliders that push a moving
// body out of static ones, and rays against those boxes. Not a physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 velocity;
		internal Vector3 angularVelocity;
		internal Vector3 force, torque, kick;

		// A body on an intact joint hands its forces to the connected body at its own position.
		FixedJoint Joint ()
		{
			FixedJoint j = GetComponent<FixedJoint>();
			return j && j.connectedBody ? j : null;
		}

		public void AddForce (Vector3 f) { AddForceAtPosition(f, transform.position); }

		public void AddForceAtPosition (Vector3 f, Vector3 position)
		{
			FixedJoint j = Joint();
			if (j && !j.Bear(f.magnitude))
			{
				j.connectedBody.AddForceAtPosition(f, position);
				return;
			}
			force = force + f;
			torque = torque + Vector3.Cross(position - transform.position, f);
		}

		public void AddTorque (Vector3 t)
		{
			FixedJoint j = Joint();
			if (j) j.connectedBody.AddTorque(t); else torque = torque + t;
		}

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 d = transform.position - explosionPosition;
			if (d.magnitude > explosionRadius) return;
			Vector3 dir = (d + Vector3.up * upwardsModifier).normalized;
			AddForce(dir * explosionForce * (1 - d.magnitude / explosionRadius));
		}

		// A contact impulse at a point: the body's owner takes it, a joint breaks when it is too much.
		internal void Impulse (Vector3 j, Vector3 point, float dt)
		{
			FixedJoint joint = Joint();
			if (joint && !joint.Bear(j.magnitude / dt))
			{
				joint.connectedBody.Impulse(j, point, dt);
				return;
			}
			velocity = velocity + j / mass;
			kick = kick + j / mass;
			angularVelocity = angularVelocity + Vector3.Cross(point - transform.position, j) / mass;
		}

		internal Rigidbody Owner () { FixedJoint j = Joint(); return j ? j.connectedBody.Owner() : this; }

		// A jointed body is carried through its owner's contact kicks; the joint bears that force.
		internal void Carry (float dt)
		{
			FixedJoint j = Joint();
			if (j) j.Bear(mass * Owner().kick.magnitude / dt);
		}
	}

	public class FixedJoint : Component
	{
		public Rigidbody connectedBody;
		public float breakForce = Mathf.Infinity;

		// Past breakForce the joint goes, its object hears OnJointBreak, and the body is free.
		internal bool Bear (float f)
		{
			if (f <= breakForce) return false;
			Engine.Kill(this);
			owner.SendMessage("OnJointBreak", breakForce);
			return true;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return transform.position + transform.rotation * center - size / 2; } }
		internal Vector3 Max { get { return Min + size; } }

		// The nearest body up the hierarchy; Body() is the free one that moves it.
		internal Rigidbody Nearest ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
			return null;
		}
		internal Rigidbody Body () { Rigidbody n = Nearest(); return n ? n.Owner() : null; }

		// Distance along a ray to this box, or -1 when missed or when the ray starts inside.
		internal float Cast (Vector3 origin, Vector3 dir)
		{
			float near = 0, far = Mathf.Infinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			Vector3 min = Min, max = Max;
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				inside &= o[i] > lo[i] && o[i] < hi[i];
				if (Math.Abs(d[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return inside || near > far ? -1 : near;
		}
	}

	public class BoxCollider : Collider {}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static Collider[] Colliders () { return Engine.Live().OfType<Collider>().Where(c => c.enabled).ToArray(); }

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				float t = (layerMask & (1 << c.gameObject.layer)) != 0 ? c.Cast(origin, dir) : -1;
				if (t >= 0 && t <= distance) hits.Add(new RaycastHit { distance = t, point = origin + dir * t, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return RaycastAll(origin, direction, distance, layerMask).Length > 0;
		}

		public static bool Linecast (Vector3 start, Vector3 end, int layerMask)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 lo = c.Min, hi = c.Max;
				Vector3 p = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
				return (p - position).magnitude <= radius;
			}).ToArray();
		}

		// One step: forces, gravity and drag move each free body (parents first); then each collider of a
		// moving body is pushed out of the static boxes it sinks into, and the touching pairs send
		// OnCollisionEnter/OnCollisionExit, or OnTriggerEnter where either is a trigger.
		internal static void Step (float dt)
		{
			Rigidbody[] everyBody = Engine.Live().OfType<Rigidbody>().ToArray();
			Rigidbody[] bodies = everyBody.Where(b => b.Owner() == b)
				.OrderBy(b => Depth(b.transform)).ToArray();
			Vector3[] p0 = bodies.Select(b => b.transform.position).ToArray();
			Quaternion[] r0 = bodies.Select(b => b.transform.rotation).ToArray();
			for (int i = 0; i < bodies.Length; i++)
			{
				Rigidbody b = bodies[i];
				Vector3 a = b.force / b.mass + (b.useGravity ? gravity : Vector3.zero);
				b.velocity = (b.velocity + a * dt) * Mathf.Clamp01(1 - b.drag * dt);
				b.angularVelocity = (b.angularVelocity + b.torque / b.mass * dt) * Mathf.Clamp01(1 - b.angularDrag * dt);
				b.force = b.torque = Vector3.zero;
				b.transform.position = p0[i] + b.velocity * dt;
				b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity.magnitude * dt * Mathf.Rad2Deg, b.angularVelocity) * r0[i];
			}

			Collider[] all = Colliders();
			Collider[] fixedOnes = all.Where(c => c.Body() == null).ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider c in all)
			{
				Rigidbody b = c.Body();
				if (b == null) continue;
				foreach (Collider s in fixedOnes)
				{
					Vector3 lo = c.Min, hi = c.Max, slo = s.Min, shi = s.Max;
					float[] overlap = { Math.Min(hi.x, shi.x) - Math.Max(lo.x, slo.x), Math.Min(hi.y, shi.y) - Math.Max(lo.y, slo.y), Math.Min(hi.z, shi.z) - Math.Max(lo.z, slo.z) };
					if (overlap.Min() < -0.02f) continue;
					now.Add(Tuple.Create(c, s));
					if (c.isTrigger || s.isTrigger || overlap.Min() < 0) continue;
					int axis = Array.IndexOf(overlap, overlap.Min());
					float[] side = { lo.x + hi.x - slo.x - shi.x, lo.y + hi.y - slo.y - shi.y, lo.z + hi.z - slo.z - shi.z };
					float[] n = new float[3];
					n[axis] = side[axis] < 0 ? -1 : 1;
					Vector3 normal = new Vector3(n[0], n[1], n[2]);
					b.transform.position = b.transform.position + normal * overlap[axis];
					Vector3 point = new Vector3(Math.Max(lo.x, slo.x) + overlap[0] / 2, Math.Max(lo.y, slo.y) + overlap[1] / 2, Math.Max(lo.z, slo.z) + overlap[2] / 2);
					Vector3 r = point - b.transform.position, rn = Vector3.Cross(r, normal);
					float vn = Vector3.Dot(b.velocity + Vector3.Cross(b.angularVelocity, r), normal);
					if (vn >= 0) continue;
					// The point is stopped along the normal; friction takes a share of the body's sliding.
					Vector3 slide = b.velocity - normal * Vector3.Dot(b.velocity, normal);
					c.Nearest().Impulse(normal * (-vn * b.mass / (1 + Vector3.Dot(rn, rn))), point, dt);
					c.Nearest().Impulse(slide * (-0.25f * b.mass), b.transform.position, dt);
				}
			}
			foreach (Rigidbody b in everyBody) b.Carry(dt);
			foreach (Rigidbody b in everyBody) b.kick = Vector3.zero;
			foreach (Tuple<Collider, Collider> t in now.Where(t => !touching.Contains(t)))
				Send(t, t.Item1.isTrigger || t.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
			foreach (Tuple<Collider, Collider> t in touching.Where(t => !now.Contains(t) && t.Item1 && t.Item2 && !t.Item1.isTrigger && !t.Item2.isTrigger))
				Send(t, "OnCollisionExit");
			touching = now;
		}

		static int Depth (Transform t) { return t.parent == null ? 0 : Depth(t.parent) + 1; }

		static void Send (Tuple<Collider, Collider> t, string message)
		{
			bool trigger = message == "OnTriggerEnter";
			t.Item1.gameObject.SendMessage(message, trigger ? (object)t.Item2 : new Collision { gameObject = t.Item2.gameObject });
			t.Item2.gameObject.SendMessage(message, trigger ? (object)t.Item1 : new Collision { gameObject = t.Item1.gameObject });
		}
	}
}
