// Stand-in for the Zapr Data SDK (global namespace): the service starts and does nothing more; it
// serves no ads and calls no listener.
using UnityEngine;

public interface IZaprVideoAdListener
{
    void onResponseReceived(string vastXML);
    void onVideoAdReady(string vastXML);
    void onVideoAdStarted();
    void onVideoAdClicked();
    void onVideoAdFinished();
    void onVideoPlayerClosed();
    void onVideoAdError(string error);
}

public class ZaprDataSdkPlugin : MonoBehaviour
{
    public void enableRuntimePermissionRequest(bool enable)
    {
    }

    public void startZaprService()
    {
    }
}
