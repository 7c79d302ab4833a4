// Stand-in for Unity's UnityEngine.UI.Graphic, Image and Text: they hold their values; they draw
// nothing.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
		float mFillAmount = 1f;

		public Sprite sprite;

		// Clamped to 0..1.
		public float fillAmount
		{
			get { return mFillAmount; }
			set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
	}
}
