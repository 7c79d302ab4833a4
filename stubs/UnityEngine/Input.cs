// Stand-in for Unity's input and 2D physics queries (UnityEngine.Input, Touch, TouchPhase, KeyCode,
// Physics2D, RaycastHit2D, Collider2D, BoxCollider2D, PolygonCollider2D). There is no device:
// the host says what is touched and pressed.
//
// Host-facing: Input.Set(touches, keysDown) sets what Input reports from then on, until the next
// Set. Input.mousePosition follows the first touch, as Unity's touch-to-mouse simulation does. A
// tap at p is three frames: Set([Began at p]), Set([Ended at p]), then Set([]) for no touch. A key
// press is Set([], key) for one frame, then Set([]).
//
// Physics2D.Raycast reports the collider that holds the ray's origin, and only that: the first
// (in Object.FindObjectsOfType order) enabled collider on an active object whose box or polygon
// holds the point. The direction and distance do not matter; z is ignored.
//
// Trigger contacts: each frame before Update, while any collider is a trigger, a trigger whose
// bounds overlap another enabled collider's (on an active object) sends OnTriggerEnter2D(other) to
// the scripts of both objects, once per new contact. No Rigidbody2D is asked for.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static KeyCode[] sKeysDown = new KeyCode[0];

		public static Touch[] touches { get; private set; } = new Touch[0];
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }

		public static void Set(Touch[] touches, params KeyCode[] keysDown)
		{
			Input.touches = touches;
			sKeysDown = keysDown;
			if (touches.Length > 0)
				mousePosition = touches[0].position;
		}
	}

	public class Collider2D : Behaviour
	{
		bool mIsTrigger;

		public bool isTrigger
		{
			get { return mIsTrigger; }
			set { mIsTrigger = value; if (value) Physics2D.sTriggers = true; }
		}

		internal virtual bool HoldsPoint(Vector2 p) { return false; }

		// The world bounds, for trigger contacts.
		internal virtual void Bounds(out Vector2 min, out Vector2 max) { min = max = transform.position; }
	}

	// offset and size are in the object's local space (scaled by the transform).
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 offset { get; set; }
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override bool HoldsPoint(Vector2 p)
		{
			Vector2 c = transform.TransformPoint(offset);
			Vector3 s = transform.lossyScale;
			return Mathf.Abs(p.x - c.x) <= Mathf.Abs(size.x * s.x) / 2f && Mathf.Abs(p.y - c.y) <= Mathf.Abs(size.y * s.y) / 2f;
		}

		internal override void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector2 c = transform.TransformPoint(offset);
			Vector3 s = transform.lossyScale;
			Vector2 half = new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
			min = c - half;
			max = c + half;
		}
	}

	// points are in the object's local space (scaled by the transform).
	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];

		internal override bool HoldsPoint(Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				Vector2 a = transform.TransformPoint(points[i]), b = transform.TransformPoint(points[j]);
				if ((a.y > p.y) != (b.y > p.y) && p.x < a.x + (p.y - a.y) * (b.x - a.x) / (b.y - a.y))
					inside = !inside;
			}
			return inside;
		}

		internal override void Bounds(out Vector2 min, out Vector2 max)
		{
			min = max = transform.position;
			for (int i = 0; i < points.Length; i++)
			{
				Vector2 a = transform.TransformPoint(points[i]);
				if (i == 0)
					min = max = a;
				min = new Vector2(System.Math.Min(min.x, a.x), System.Math.Min(min.y, a.y));
				max = new Vector2(System.Math.Max(max.x, a.x), System.Math.Max(max.y, a.y));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		internal static bool sTriggers;
		static HashSet<KeyValuePair<Collider2D, Collider2D>> sContacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		// The frame's trigger contacts (see the top of this file).
		internal static void Step()
		{
			if (!sTriggers)
				return;
			Collider2D[] live = Object.FindObjectsOfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToArray();
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			foreach (Collider2D trigger in live.Where(c => c.isTrigger))
			{
				trigger.Bounds(out Vector2 tMin, out Vector2 tMax);
				foreach (Collider2D other in live)
				{
					if (other.gameObject == trigger.gameObject || (other.isTrigger && now.Contains(new KeyValuePair<Collider2D, Collider2D>(other, trigger))))
						continue;
					other.Bounds(out Vector2 oMin, out Vector2 oMax);
					if (tMin.x > oMax.x || oMin.x > tMax.x || tMin.y > oMax.y || oMin.y > tMax.y)
						continue;
					KeyValuePair<Collider2D, Collider2D> contact = new KeyValuePair<Collider2D, Collider2D>(trigger, other);
					now.Add(contact);
					if (sContacts.Contains(contact))
						continue;
					foreach (MonoBehaviour mb in trigger.gameObject.GetComponents<MonoBehaviour>())
						Engine.Message(mb, "OnTriggerEnter2D", other);
					foreach (MonoBehaviour mb in other.gameObject.GetComponents<MonoBehaviour>())
						Engine.Message(mb, "OnTriggerEnter2D", trigger);
				}
			}
			sContacts = now;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c.isActiveAndEnabled && c.HoldsPoint(origin))
					return new RaycastHit2D { collider = c };
			return new RaycastHit2D();
		}
	}
}
