// Stand-in for Unity's UnityEngine.UI.ScrollRect: it holds its values; it neither scrolls nor draws.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public Vector2 velocity { get; set; }
		public float verticalNormalizedPosition { get; set; }
	}
}
