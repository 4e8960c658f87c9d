// Stands in for Unity's engine: a perspective Camera (looking along its transform's forward) and the Screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// the first enabled camera of an active object tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					Camera c = g.destroyed || !g._active || g.tag != "MainCamera" ? null : g.GetComponent<Camera>();
					if ((object)c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// screen point (pixels from bottom left; z = distance along forward) -> camera space
		Vector3 ToView(Vector3 p)
		{
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			return new Vector3(nx * t * aspect, ny * t, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ToView(position);
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * (v * nearClipPlane), r * v);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (ToView(position) * position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float z = v.z == 0f ? 1e-6f : v.z;
			float nx = v.x / (z * t * aspect), ny = v.y / (z * t);
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, v.z);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}
}
