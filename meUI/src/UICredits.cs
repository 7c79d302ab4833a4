/*
 * Scrolls a credits content rect upward every frame while shown. It jumps back to a start height
 * once the rect leaves the band between yLower and yUpper, and it records the credit or settings
 * screen state on the game controller when shown or closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICredits : UIBaseProperty
{
    public RectTransform content;
    public float speed;
    public int yUpper = 900;
    public int yLower = -200;
    private bool isactive = false;
    public void Show()
    {
        isactive = true;
        // Every opening restarts the scroll from a height of -150.
        content.anchoredPosition = new Vector2(0f, -150);
        root.SetActive(true);
        meGameController.getInstance.screenstate = meGameController.ScreenState.creditScreen;
    }

    public void Hide()
    {
        Debug.Log("hide this...............");
        root.SetActive(false);
        meGameController.getInstance.screenstate = meGameController.ScreenState.Settings;
    }
    public void OnClose()
    {
        root.SetActive(false);
        meGameController.getInstance.screenstate = meGameController.ScreenState.Settings;
    }
    private void Update()
    {
        if (!isactive)
        {
            return;
        }
        // Leaving the band restarts the loop at -150, which sits inside the default band of -200
        // to 900.
        if ((content.anchoredPosition.y >= yUpper) || content.anchoredPosition.y <= yLower)
        {
            content.anchoredPosition = new Vector2(0f, -150);
        }
        else if (content.anchoredPosition.y >= 12 && content.anchoredPosition.y <= 321)
        {
            // The step is per frame and not scaled by frame time. With speed 100 the content moves
            // 2 units per frame, and only 1.8 units while it is between heights 12 and 321.
            content.anchoredPosition = new Vector2(0, content.anchoredPosition.y + (0.9f) * speed * 0.02f);
        }

        else
        {
            content.anchoredPosition = new Vector2(0f, content.anchoredPosition.y + speed * 0.02f);
        }

    }
}
