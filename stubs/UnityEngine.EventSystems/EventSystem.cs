// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: it holds the drag threshold; it
// dispatches no events. current is the first enabled one, as in Unity.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		static readonly List<EventSystem> sEnabled = new List<EventSystem>();

		public static EventSystem current { get { return sEnabled.Count > 0 ? sEnabled[0] : null; } }

		public int pixelDragThreshold { get; set; } = 10;

		void OnEnable() { sEnabled.Add(this); }

		void OnDisable() { sEnabled.Remove(this); }
	}
}
