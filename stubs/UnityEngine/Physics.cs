// Stands in for Unity's engine: colliders (boxes sized by the object's world scale), rays and Physics.Raycast.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		// the collider's box in world space: centre, rotation and half size
		internal virtual void WorldBox(out Vector3 center, out Quaternion rotation, out Vector3 half)
		{
			// Any collider that does not override this is treated as a box the size of its
			// object's world scale, whatever shape the Unity collider would have.
			center = transform.position;
			rotation = transform.rotation;
			half = Abs(transform.lossyScale) * 0.5f;
		}
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		// the world-axis box around it, for overlaps
		internal Box WorldBox()
		{
			Vector3 c, h;
			Quaternion r;
			WorldBox(out c, out r, out h);
			Vector3 ax = Abs(r * new Vector3(h.x, 0, 0)), ay = Abs(r * new Vector3(0, h.y, 0)), az = Abs(r * new Vector3(0, 0, h.z));
			Vector3 e = ax + ay + az;
			return new Box { min = c - e, max = c + e };
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void WorldBox(out Vector3 c, out Quaternion rotation, out Vector3 half)
		{
			c = transform.TransformPoint(center);
			rotation = transform.rotation;
			half = Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f;
		}
	}

	internal struct Box
	{
		public Vector3 min, max;
		public bool Intersects(Box o)
		{
			return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
		}
	}

	public struct Ray
	{
		Vector3 _origin, _direction;
		public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }
		public Vector3 origin { get { return _origin; } }
		public Vector3 direction { get { return _direction; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		// the nearest collider of an active object on a layer in the mask; a ray starting inside a box misses it
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || !g._active || (layerMask & (1 << g.layer)) == 0) continue;
				foreach (Component c in g.components)
				{
					Collider col = c as Collider;
					if ((object)col == null || !col.enabled || col.destroyed) continue;
					float t;
					if (Hit(col, ray, out t) && t <= distance && t < best)
					{
						best = t;
						hitInfo.collider = col;
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Hit(Collider col, Ray ray, out float t)
		{
			Vector3 c, h;
			Quaternion r;
			col.WorldBox(out c, out r, out h);
			Quaternion inv = Quaternion.Inverse(r);
			Vector3 o = inv * (ray.origin - c), d = inv * ray.direction;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -h[i] || o[i] > h[i]) return false;
					continue;
				}
				float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
				if (a > b) { float s = a; a = b; b = s; }
				enter = Math.Max(enter, a);
				exit = Math.Min(exit, b);
				if (enter > exit) return false;
			}
			if (enter < 0f) return false;
			t = enter;
			return true;
		}
	}
}
