// Plain stand-in for the Unity engine's physics and mouse events (UnityEngine.dll, not served by any registry):
// box colliders, trigger messages, raycasts and an orthographic camera ray, as the scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;

		public Transform transform;
	}

	public class Camera : Component
	{
		/// <summary>Orthographic, one screen unit to one world unit, looking along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Quaternion turn = transform.rotation;
			return new Ray { origin = transform.position + turn * new Vector3(position.x, position.y, 0), direction = turn * new Vector3(0, 0, 1) };
		}
	}

	public static class Physics
	{
		private const float Touch = 1e-4f;

		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		private static GameObject hovered;

		private static readonly Vector3[] axes = { new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1) };

		internal static void Reset()
		{
			touching.Clear();
			hovered = null;
		}

		/// <summary>Centre and half extents of the axis-aligned box around the turned, scaled collider.</summary>
		private static (Vector3 centre, Vector3 extents) Box(Collider collider)
		{
			Transform t = collider.transform;
			Vector3 half = Vector3.Scale(collider.size, t.lossyScale) * 0.5f;
			Vector3 a = t.rotation * new Vector3(half.x, 0, 0), b = t.rotation * new Vector3(0, half.y, 0), c = t.rotation * new Vector3(0, 0, half.z);
			return (t.position, new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z)));
		}

		private static bool Overlap((Vector3 centre, Vector3 extents) first, (Vector3 centre, Vector3 extents) second)
		{
			var (a, ea) = first;
			var (b, eb) = second;
			return Enumerable.Range(0, 3).All(i => Math.Abs(a[i] - b[i]) < ea[i] + eb[i] - Touch);
		}

		/// <summary>
		/// Trigger messages for every pair of overlapping colliders where one side has a Rigidbody and one is a
		/// trigger: Enter as they start to overlap, Stay while they do, Exit when they stop or one side is gone.
		/// </summary>
		internal static void Step()
		{
			List<Collider> colliders = Engine.objects.Select(g => g.collider).Where(c => c != null).ToList();
			var boxes = colliders.Select(Box).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && (a.rigidbody != null || b.rigidbody != null) && Overlap(boxes[i], boxes[j]))
					{
						now.Add((a, b));
					}
				}
			}
			foreach (var pair in now)
			{
				Notify(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach (var pair in touching.Except(now))
			{
				Notify(pair, "OnTriggerExit");
			}
			touching = now;
		}

		private static void Notify((Collider a, Collider b) pair, string message)
		{
			if (pair.a)
			{
				Engine.SendToAll(pair.a.gameObject, message, pair.b);
			}
			if (pair.b)
			{
				Engine.SendToAll(pair.b.gameObject, message, pair.a);
			}
		}

		/// <summary>The nearest collider box hit, skipping layer 2 ("Ignore Raycast").</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.PositiveInfinity;
			foreach (GameObject gameObject in Engine.objects.Where(g => g.collider != null && g.layer != 2))
			{
				var (centre, extents) = Box(gameObject.collider);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = default;
				for (int i = 0; i < 3; i++)
				{
					float from = origin[i] - centre[i];
					if (direction[i] == 0)
					{
						exit = Math.Abs(from) < extents[i] ? exit : float.NegativeInfinity;
						continue;
					}
					float t1 = (-extents[i] - from) / direction[i], t2 = (extents[i] - from) / direction[i];
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						normal = axes[i] * (direction[i] > 0 ? -1 : 1);
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter >= 0 && enter < nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { point = origin + direction * enter, normal = normal, transform = gameObject.transform };
				}
			}
			return hitInfo.transform != null;
		}

		/// <summary>
		/// The first live camera's ray through the mouse: OnMouseEnter to the object newly hovered, OnMouseExit to the
		/// one left, OnMouseDown to the hovered one when Fire1 goes down.
		/// </summary>
		internal static void MouseEvents()
		{
			Camera camera = Engine.objects.Select(g => g.camera).FirstOrDefault(c => c != null);
			GameObject over = null;
			if (camera != null)
			{
				Ray ray = camera.ScreenPointToRay(Input.mousePosition);
				over = Raycast(ray.origin, ray.direction, out RaycastHit hit) ? hit.transform.gameObject : null;
			}
			if (over != hovered)
			{
				if (hovered)
				{
					Engine.SendToAll(hovered, "OnMouseExit");
				}
				if (over)
				{
					Engine.SendToAll(over, "OnMouseEnter");
				}
				hovered = over;
			}
			if (over && Input.GetButtonDown("Fire1"))
			{
				Engine.SendToAll(over, "OnMouseDown");
			}
		}
	}
}
