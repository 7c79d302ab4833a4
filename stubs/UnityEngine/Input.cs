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
		internal virtual bool HoldsPoint(Vector2 p) { return false; }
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
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c.isActiveAndEnabled && c.HoldsPoint(origin))
					return new RaycastHit2D { collider = c };
			return new RaycastHit2D();
		}
	}
}
