using UnityEngine;
using UnityEngine.EventSystems;

public class DragThresholdUtil : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Scales the drag threshold against 160 dpi and never lowers it; a 10 px default at 480
        // dpi becomes 30.
        int defaultThreshold = EventSystem.current.pixelDragThreshold;
        EventSystem.current.pixelDragThreshold = Mathf.Max(defaultThreshold, (int)(defaultThreshold * Screen.dpi / 160f));
    }
}
