// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEventBase, UnityEvent): a list of
// listeners that Invoke calls in the order they were added. Listeners set in the inspector are the
// host's part (its click command).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		protected readonly List<UnityAction> mListeners = new List<UnityAction>();

		public void RemoveAllListeners() { mListeners.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { mListeners.Add(call); }

		// Calls the listeners present when it starts, so a listener may add or remove others.
		public void Invoke()
		{
			foreach (UnityAction call in mListeners.ToArray())
				call();
		}
	}
}
