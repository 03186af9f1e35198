// Stands in for Unity's physics, plain: Rigidbody (gravity, drag, forces, resting on solid boxes), oriented box colliders, Raycast/Linecast, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }

	public class Rigidbody : Component
	{
		internal Vector3 accel, kick;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float mass { get; } = 1f;
		public bool useGravity { get; } = true;
		public bool isKinematic { get; set; }
		public Vector3 centerOfMass { get; set; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>Takes effect at the next physics step; a kinematic body ignores it.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: accel += force / mass; break;
				case ForceMode.Acceleration: accel += force; break;
				case ForceMode.Impulse: kick += force / mass; break;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; } = true;
		public bool isTrigger { get; set; }
		/// <summary>The nearest Rigidbody on this object or a parent: the body this collider moves with.</summary>
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision { }

	public struct LayerMask
	{
		public int value { get; set; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);
		const float Skin = 0.01f; // boxes this close count as touching, so a resting body stays in contact
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), contacts = new HashSet<(Collider, Collider)>();

		/// <summary>A box collider in world space: centre, unit axes, half extents.</summary>
		sealed class Box
		{
			public BoxCollider c; public Rigidbody rb; public Vector3 p; public Vector3[] ax; public float[] h;
			public float Radius(Vector3 n) { return h[0] * Math.Abs(Vector3.Dot(ax[0], n)) + h[1] * Math.Abs(Vector3.Dot(ax[1], n)) + h[2] * Math.Abs(Vector3.Dot(ax[2], n)); }
		}

		static List<Box> Boxes()
		{
			var list = new List<Box>();
			foreach (var g in EngineLoop.Objects)
				if (g.activeInHierarchy)
					foreach (var c in g.GetComponents<BoxCollider>())
						if (c.enabled)
						{
							var t = c.transform; var q = t.rotation; var s = Vector3.Scale(t.lossyScale, c.size);
							list.Add(new Box { c = c, rb = c.attachedRigidbody, p = t.TransformPoint(c.center), ax = new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward },
								h = new[] { Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f, Math.Abs(s.z) / 2f } });
						}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask); }
		/// <summary>The nearest solid box in the layer mask along the ray; a box the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			var d = direction.normalized;
			bool found = false;
			if (d.sqrMagnitude == 0f) return false;
			foreach (var b in Boxes())
			{
				if (b.c.isTrigger || ((1 << b.c.gameObject.layer) & layerMask) == 0) continue;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 n = Vector3.zero, rel = origin - b.p;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float po = Vector3.Dot(rel, b.ax[i]), pd = Vector3.Dot(d, b.ax[i]);
					if (Math.Abs(pd) < 1e-7f) { miss = Math.Abs(po) > b.h[i]; continue; }
					float t1 = (-b.h[i] - po) / pd, t2 = (b.h[i] - po) / pd;
					if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; }
					if (t1 > enter) { enter = t1; n = pd > 0 ? -b.ax[i] : b.ax[i]; }
					exit = Math.Min(exit, t2);
				}
				if (miss || enter < 0f || enter > exit || enter > maxDistance || (found && enter >= hitInfo.distance)) continue;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * enter, normal = n, distance = enter, collider = b.c };
			}
			return found;
		}

		/// <summary>Separating-axis test of two oriented boxes, the gap allowed up to <paramref name="margin"/>.</summary>
		static bool Overlap(Box a, Box b, float margin)
		{
			var d = b.p - a.p;
			var axes = a.ax.Concat(b.ax).Concat(a.ax.SelectMany(u => b.ax.Select(v => Vector3.Cross(u, v))));
			foreach (var l in axes)
			{
				if (l.sqrMagnitude < 1e-6f) continue;
				var n = l / l.magnitude;
				if (Math.Abs(Vector3.Dot(d, n)) > a.Radius(n) + b.Radius(n) + margin) return false;
			}
			return true;
		}

		/// <summary>The move that takes box a out of box b along b's axis of least penetration.</summary>
		static Vector3 PushOut(Box a, Box b)
		{
			Vector3 best = Vector3.zero; float least = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float s = Vector3.Dot(a.p - b.p, b.ax[k]), pen = b.h[k] + a.Radius(b.ax[k]) - Math.Abs(s);
				if (pen < least) { least = pen; best = b.ax[k] * (s < 0f ? -pen : pen); }
			}
			return best;
		}

		static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

		/// <summary>One physics step: moves the non-kinematic bodies, rests them on solid boxes, then sends trigger and collision messages.</summary>
		internal static void Simulate(float dt)
		{
			if (dt <= 0f) return;
			var boxes = Boxes();
			foreach (var rb in EngineLoop.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
			{
				Vector3 accel = rb.accel, kick = rb.kick;
				rb.accel = rb.kick = Vector3.zero;
				if (rb.isKinematic) continue;
				var v = rb.velocity + kick + accel * dt;
				if (rb.useGravity) v += gravity * dt;
				v *= 1f / (1f + rb.drag * dt);
				rb.angularVelocity *= 1f / (1f + rb.angularDrag * dt);
				var mine = boxes.Where(b => b.rb == rb).ToList();
				Move(rb, mine, v * dt);
				foreach (var o in boxes)
				{
					if (o.rb == rb || o.c.isTrigger) continue;
					foreach (var m in mine)
					{
						if (m.c.isTrigger || !Overlap(m, o, 0f)) continue;
						var push = PushOut(m, o);
						Move(rb, mine, push);
						var n = push.normalized; float into = Vector3.Dot(v, n);
						if (into < 0f) v -= n * into;
					}
				}
				rb.velocity = v;
			}

			var nowTriggers = new HashSet<(Collider, Collider)>();
			var nowContacts = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Box a = boxes[i], b = boxes[j];
					if (a.rb == b.rb) continue; // two static boxes, or one body's own boxes
					if (a.c.isTrigger || b.c.isTrigger) { if (Overlap(a, b, 0f)) nowTriggers.Add((a.c, b.c)); }
					else if ((Dynamic(a.rb) || Dynamic(b.rb)) && Overlap(a, b, Skin)) nowContacts.Add((a.c, b.c));
				}
			var live = new HashSet<Collider>(boxes.Select(b => b.c));
			var sends = new List<(Collider to, Collider other, string message)>();
			foreach (var p in nowTriggers) if (!Has(triggers, p)) { sends.Add((p.Item1, p.Item2, "OnTriggerEnter")); sends.Add((p.Item2, p.Item1, "OnTriggerEnter")); }
			// A pair whose collider was disabled, deactivated or destroyed ends without a message, as in Unity.
			foreach (var p in triggers) if (!Has(nowTriggers, p) && live.Contains(p.Item1) && live.Contains(p.Item2)) { sends.Add((p.Item1, p.Item2, "OnTriggerExit")); sends.Add((p.Item2, p.Item1, "OnTriggerExit")); }
			foreach (var p in nowContacts) if (!Has(contacts, p)) { sends.Add((p.Item1, p.Item2, "OnCollisionEnter")); sends.Add((p.Item2, p.Item1, "OnCollisionEnter")); }
			triggers = nowTriggers; contacts = nowContacts;
			foreach (var (to, other, message) in sends)
			{
				object arg = message == "OnCollisionEnter" ? new Collision() : (object)other;
				foreach (var g in Receivers(to)) EngineLoop.SendToScripts(g, message, arg);
			}
		}

		static void Move(Rigidbody rb, List<Box> mine, Vector3 delta)
		{
			rb.transform.position += delta;
			foreach (var m in mine) m.p += delta;
		}

		static bool Has(HashSet<(Collider, Collider)> set, (Collider, Collider) p) { return set.Contains(p) || set.Contains((p.Item2, p.Item1)); }

		/// <summary>As Unity documents it: a trigger's own object and its body's object; for a solid collider its body's object, or its own without a body.</summary>
		static List<GameObject> Receivers(Collider c)
		{
			var rb = c.attachedRigidbody;
			var list = new List<GameObject>();
			if (c.isTrigger || rb == null) list.Add(c.gameObject);
			if (rb != null && !list.Contains(rb.gameObject)) list.Add(rb.gameObject);
			return list;
		}
	}
}
