// Stand-in for Unity's UnityEngine.UI.Selectable, Button, Toggle, Slider and Dropdown: they hold
// their values; they draw nothing and take no input. A click is Button.onClick.Invoke().
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public Image image;
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; }
	}

	public class Slider : Selectable
	{
		float mValue;
		float mMaxValue = 1f;

		public RectTransform handleRect;

		// Clamped to 0..maxValue.
		public float value
		{
			get { return mValue; }
			set { mValue = Mathf.Clamp(value, 0f, mMaxValue); }
		}

		// Setting it clamps value again, as in Unity.
		public float maxValue
		{
			get { return mMaxValue; }
			set { mMaxValue = value; this.value = mValue; }
		}
	}

	public class Dropdown : Selectable
	{
	}
}
