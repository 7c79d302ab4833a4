using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Display frame rate (fps) in the build and save the fps values
/// </summary>
public class FramerateDisplay : MonoBehaviour
{
    public Text fpsDisplay;
    public Text fpsDisplayIG;
    int frameCount = 0;
    float elapsedTime = 0f;
    float fpsTime = 0f; //a minute timer to calculate the fps in a minute
    int avgFrameCount = 0; //stored value from the frameCount
    float fpsPerMin = 0f; //fps per minute
    #region INITIALIZE
    private void Start()
    {
    }
    #endregion

    #region UPDATE
    // Update is called once per frame
    void Update()
    {
        //increment the two timers with Time.deltaTime
        elapsedTime += Time.deltaTime;
        frameCount++;
        // fpsTime runs apart from elapsedTime and is not synced to it, so a minute can close with
        // up to a second of frames that were never added to avgFrameCount.
        fpsTime += Time.deltaTime;
        //check if the elapsedTime is greater than 1 and convert the fps in frameCount to string and set the fpsDisplay
        if (elapsedTime >= 1)
        {
            fpsDisplay.text = frameCount.ToString();
            fpsDisplayIG.text = frameCount.ToString();
            //store the frame count in avgFrameCount
            avgFrameCount += frameCount;
            // Resetting only after a display keeps each shown value a whole-second count, so a
            // counter that crosses 1.0 late (say at 1.03 s) includes that extra time.
            frameCount = 0;
            elapsedTime = 0;
        }
        // check if the fpsTime is greater than 60
        if (fpsTime >= 60)
        {
            // avgFrameCount is the sum of the per-second counts, so integer division by 60
            // truncates: 3590 frames over a minute gives 59, not 59.83.
            fpsPerMin = avgFrameCount / 60;
            // now pass this fpsPerMin value to meAnalyticsManager and set the average fps value
            meAnalyticsManager.instance.Set_AverageFPS_Event(fpsPerMin);
            avgFrameCount = 0;
            // Each minute is reported once; a frame longer than 60 s still fires only a single
            // report on the next check.
            fpsTime = 0;
        }
    }
    #endregion
}
